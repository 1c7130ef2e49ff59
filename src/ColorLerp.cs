/*
 * Fades a Graphic's colour with a coroutine started on Moves.instance; set end, animTime, delay,
 * ease and callBack before run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a Graphic's colour from its current colour to end over animTime after delay, on Moves.
/// </summary>
public class ColorLerp
{
    Graphic graphic;
    public Color start;
    public Color end;
    public float animTime;
    public float delay;
    public Ease ease = Move.linear;
    public NoParam callBack;

    public ColorLerp(Graphic graphic)
    {
        this.graphic = graphic;
        start = graphic.color;
        end = graphic.color;
    }

    public Coroutine run()
    {
        return Moves.instance.StartCoroutine(fading());
    }

    IEnumerator fading()
    {
        yield return new WaitForSeconds(delay);
        float t = 0;
        // The loop runs while t is at most animTime, feeding ease from 0 toward 1; the colour is
        // then set to end exactly, since the last frame can stop short of it.
        while (animTime >= t)
        {
            graphic.color = Color.Lerp(start, end, ease(t / animTime));
            t += Time.deltaTime;
            yield return null;
        }
        graphic.color = end;
        if (callBack != null)
        {
            callBack();
        }
    }
}
