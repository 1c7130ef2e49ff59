/*
 * Shows a popup inside holder: setPopup reparents the content, popIn fades in a dimming image and
 * scales the holder up with an overshooting ease, and popOut reverses both before deactivating and
 * unparenting the content. The game timer, if present, is paused in popIn and resumed in popOut.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupController : MonoBehaviour
{
    public static PopupController instance;
    public Image fade;
    public Transform holder;
    private GameObject content;
    private static float animtime = 0.15f;
    private static float maxAlpha = 0.5f;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    /// <summary>
    /// Must be called before popIn, which uses content.
    /// </summary>
    public void setPopup(GameObject obj)
    {
        content = obj;
        obj.transform.SetParent(holder);
        Utilities.reset(obj.transform);
    }

    public void popIn()
    {
        content.SetActive(true);
        fade.gameObject.SetActive(true);
        holder.gameObject.SetActive(true);

        // Lets the fade image catch clicks so controls behind the popup cannot be pressed while it
        // is open; popOut turns this off at once.
        fade.raycastTarget = true;
        ColorLerp animFadeIn = new ColorLerp(fade);
        animFadeIn.animTime = animtime;
        animFadeIn.end.a = maxAlpha;

        Move animIn = new Move(holder.gameObject);
        animIn.ease = easeIn;
        animIn.obj.endScale = Vector3.one;
        animIn.animTime = animtime;

        animFadeIn.run();
        animIn.run();

        if (Timer.instance != null)
        {
            Timer.instance.pauseTimer();
        }
    }

    public void popOut()
    {
        fade.gameObject.SetActive(true);
        holder.gameObject.SetActive(true);

        fade.raycastTarget = false;
        ColorLerp animFadeOut = new ColorLerp(fade);
        animFadeOut.animTime = animtime;
        animFadeOut.end.a = 0;

        Move animOut = new Move(holder.gameObject);
        animOut.ease = easeOut;
        animOut.obj.endScale = Vector3.zero;
        animOut.animTime = animtime;
        animOut.callback = removeContent;

        animFadeOut.run();
        animOut.run();

        if (Timer.instance != null)
        {
            Timer.instance.resumeTime();
        }
    }

    void removeContent()
    {
        content.SetActive(false);
        content.transform.SetParent(null);
    }

    /// <summary>
    /// Scales a sine quarter-wave so input 1 maps to 1 while the curve peaks above 1: at input
    /// about 0.83 the value is 1 / sin(0.6π) ≈ 1.05, which gives the pop overshoot.
    /// </summary>
    float easeIn(float input)
    {
        float overShot = 1.2f;
        float denom = Mathf.Sin(Mathf.PI * 0.5f * overShot);
        return Mathf.Sin(Mathf.PI * 0.5f * input * overShot) / denom;
    }
    float easeOut(float input)
    {
        return input;
    }

}
