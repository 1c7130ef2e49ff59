/*
 * Two-state switch. toggle flips value and instantly swaps which of onObject and offObject is
 * active. openAnim and closeAnim are coroutines that slide the knob over 0.1 s to the right or
 * left edge and fill or empty the track.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour {



    public GameObject onObject;
    public GameObject offObject;
    public RectTransform button;
    public Image fill;
    public bool value = false;

    /// <summary>
    /// Holds a running coroutine handle.
    /// </summary>
    Coroutine moveIteration;
  


    public void toggle()
    {
        value = !value;

        if (value)
            open();
        else close();
    }

    void open()
    {
        onObject.SetActive(true);
        offObject.SetActive(false);
    }

    void close()
    {
        onObject.SetActive(false);
        offObject.SetActive(true);
    }


    /// <summary>
    /// Lerps the anchor x to 1 and the pivot to (1, 0.5), and zeroes anchoredPosition every frame
    /// so the knob sits flush with the moving anchor. fillAmount follows progress. The loop exits
    /// once t passes 0.1 s, usually before progress reaches 1, so the end values are set
    /// afterwards.
    /// </summary>
    IEnumerator openAnim()
    {
        float animTime = 0.1f;
        float t = 0;

        Vector2 startmin = button.anchorMin;
        Vector2 startmax = button.anchorMax;
        Vector2 startPivot = button.pivot;

        Vector2 endPivot = new Vector2(1, 0.5f);

        Vector2 endmin = startmin;
        endmin.x = 1;
        Vector2 endmax = startmax;
        endmax.x = 1;

        while (t <= animTime)
        {
            float par = t / animTime;
            button.anchorMin = Vector2.Lerp(startmin, endmin, par);
            button.anchorMax = Vector2.Lerp(startmax, endmax, par);
            button.pivot = Vector2.Lerp(startPivot, endPivot, par);
            button.anchoredPosition = Vector2.zero;
            fill.fillAmount = par;
            t += Time.deltaTime;
            yield return null;
        }

        button.anchorMin = endmin;
        button.anchorMax = endmax;
        button.pivot = endPivot;
        button.anchoredPosition = Vector2.zero;
        fill.fillAmount = 1;

    }

    /// <summary>
    /// Mirror of openAnim: the anchors and pivot move to the left edge and the fill drains from 1
    /// to 0, with the same final snap after the loop.
    /// </summary>
    IEnumerator closeAnim()
    {

        float animTime = 0.1f;
        float t = 0;

        Vector2 startmin = button.anchorMin;
        Vector2 startmax = button.anchorMax;
        Vector2 startPivot = button.pivot;

        Vector2 endPivot = new Vector2(0, 0.5f);

        Vector2 endmin = startmin;
        endmin.x = 0;
        Vector2 endmax = startmax;
        endmax.x = 0;

        while (t <= animTime)
        {
            float par = t / animTime;
            button.anchorMin = Vector2.Lerp(startmin, endmin, par);
            button.anchorMax = Vector2.Lerp(startmax, endmax, par);
            button.pivot = Vector2.Lerp(startPivot, endPivot, par);
            button.anchoredPosition = Vector2.zero;
            fill.fillAmount = 1-par;
            t += Time.deltaTime;
            yield return null;
        }
        button.anchorMin = endmin;
        button.anchorMax = endmax;
        button.pivot = endPivot;
        button.anchoredPosition = Vector2.zero;
        fill.fillAmount = 0;
    
    }


}
