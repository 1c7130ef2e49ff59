/*
 * Slides its own UI element one screen width left or right over a given time. It either moves away
 * from its current spot or comes in to that spot from off screen. The offset is Screen.width
 * divided by the canvas scale, which turns screen pixels into canvas-local units.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlideAnimator : MonoBehaviour {

    public static SlideAnimator instance;

    RectTransform rect;
    static float scale = -1;

    void Awake()
    {
        instance = this;
        rect = GetComponent<RectTransform>();
    }

    void Start () {

        // scale is static with −1 meaning unset. The first instance to start reads the canvas
        // scale, and later instances reuse it, also after scene loads.
        if(scale == -1)
        {
            scale = GameObject.Find("Canvas").GetComponent<RectTransform>().localScale.x;
        }
    }
	
    public void toLeft(float time)
    {
        var move = new Move(gameObject);
        move.moveType = MoveType.LOCAL;

        move.obj.endLocalPosition = transform.localPosition + Vector3.left * Screen.width / scale;

        move.delay = 0f;
        move.animTime = time;
        Debug.Log("to left");
        move.run();
    }
    public void toRight(float time)
    {
        var move = new Move(gameObject);
        move.moveType = MoveType.LOCAL;

        move.obj.endLocalPosition = transform.localPosition + Vector3.right * Screen.width / scale;

        move.delay = 0f;
        move.animTime = time;
        move.run();
    }
    public void fromLeft(float time)
    {

        var move = new Move(gameObject);
        move.moveType = MoveType.LOCAL;

        move.obj.startLocalPosition = transform.localPosition + Vector3.left * Screen.width / scale;
        move.obj.endLocalPosition = transform.localPosition;

        move.delay = 0f;
        move.animTime = time;

        // The element jumps to its off-screen start before run(), so it does not appear at its
        // final spot first. For example, a Screen.width of 1080 at scale 2 gives an offset of 540
        // units.
        transform.localPosition += Vector3.left * Screen.width / scale;
        move.run();
    }
    public void fromRight(float time)
    {

        var move = new Move(gameObject);
        move.moveType = MoveType.LOCAL;

        move.obj.startLocalPosition = transform.localPosition + Vector3.right * Screen.width / scale;
        move.obj.endLocalPosition = transform.localPosition;

        move.delay = 0f;
        move.animTime = time;

        transform.localPosition += Vector3.right * Screen.width / scale;
        move.run();
    }

}
