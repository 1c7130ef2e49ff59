/*
 * Animates the board table out of this button. openGame first shrinks the table and moves it onto
 * the button, then starts tweens that return it to full scale, a 375x667 size and its anchored
 * position.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameButton : MonoBehaviour {


    Move downMove;
    Move upMove;
    Move totalMove;

    public void Start()
    {

    }

    public void openGame()
    {
        setStartPosition();
        openAnim();
    }

    void setStartPosition()
    {
        GameObject table = BoardController.instance.boardHolder.parent.parent.gameObject;
        RectTransform tableRectTransform = table.GetComponent<RectTransform>();
        table.SetActive(true);

        float myPlaceSize = GetComponent<RectTransform>().sizeDelta.x;
        float tablePlaceSize = tableRectTransform.sizeDelta.x;
        // Example: a 75-wide button over a 375-wide table gives scale 0.2; the table is then made
        // square from its width.
        float scale = myPlaceSize / tablePlaceSize;
        table.transform.localScale = Vector3.one * scale;
        table.transform.position = this.transform.position;
        tableRectTransform.sizeDelta = Vector2.one * tableRectTransform.sizeDelta.x;
    }

    void openAnim()
    {
        GameObject table = BoardController.instance.boardHolder.parent.parent.gameObject;
        RectTransform rt = table.GetComponent<RectTransform>();

        downMove = new Move(table);
        downMove.animTime = 0.5f;
        downMove.rect.endPosition = Vector3.zero;
        downMove.moveType = MoveType.ANCHORED;
        downMove.ease = downEase;

        upMove = new Move(table);
        upMove.animTime = 5.5f;
        upMove.rect.endPosition = Vector3.up*0;
        upMove.moveType = MoveType.ANCHORED;
        upMove.ease = upEase;
        upMove.run();

        totalMove = new Move(table);
        totalMove.obj.endScale = Vector3.one;
        totalMove.animTime = 5.0f;
        totalMove.rect.endSize = new Vector2(375,667);
        totalMove.run();
    }

    /// <summary>
    /// Subtracts a full sine wave before a sine ease, so the value dips below 0 early (about -0.92
    /// at par 0.25) and then rises to 1 at par 1.
    /// </summary>
    float upEase(float par)
    {
        float p = -Mathf.Sin(par * 2 * Mathf.PI);
        par += p;
        par = Mathf.Sin(par * 0.5f * Mathf.PI);
        return par;
    }

    float downEase(float par)
    {
        par = par * par;
        return par;
    }

    
}
