/*
 * Animates GameObjects and UI RectTransforms from a Move description through coroutines on one
 * scene-wide instance, and runs callbacks after one frame or a delay. moving waits the Move's
 * delay, then steps an eased progress value each frame, and moveTo writes the interpolated
 * transform values for that progress.
 */
using UnityEngine;
using System.Collections;

public delegate void NoParam();

public delegate void IntParam( int par );

public delegate void StringParam( string par );

public class Moves : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened Moves is the one every caller reaches.
    /// </summary>
    public static Moves instance;

    private void Awake()
    {
        instance = this;
    }

    public Coroutine startMove( Move move )
    {
        return StartCoroutine( moving( move ) );
    }

    /// <summary>
    /// LerpUnclamped lets eases that overshoot past 1 push beyond the end values; position applies
    /// only when moveType matches, while scale and the RectTransform anchors, pivot and size follow
    /// their own flags alone.
    /// </summary>
    private void moveTo( Move move, float par )
    {
        Transform objTransform = move.obj.obj.transform;
        if (objTransform != null)
        {
            if (move.moveType == MoveType.LOCAL)
            {
                if (move.localPos)
                {
                    objTransform.localPosition = Vector3.LerpUnclamped( move.obj.startLocalPosition, move.obj.endLocalPosition, par );
                }
            }
            else if (move.moveType == MoveType.WORLD)
            {
                if (move.worldPos)
                {
                    objTransform.position = Vector3.LerpUnclamped( move.obj.startPosition, move.obj.endPosition, par );
                }
            }

            if (move.scale)
            {
                objTransform.localScale = Vector3.LerpUnclamped( move.obj.startScale, move.obj.endScale, par );
            }
        }

        RectTransform rectTransform = move.rect.rect;
        if (rectTransform != null)
        {
            if (move.moveType == MoveType.ANCHORED)
            {
                if (move.anchPos)
                {
                    rectTransform.anchoredPosition = Vector2.LerpUnclamped( move.rect.startPosition, move.rect.endPosition, par );
                }
            }
            if (move.anchMin)
            {
                rectTransform.anchorMin = Vector2.LerpUnclamped( move.rect.startAnchMin, move.rect.endAnchMin, par );
            }
            if (move.anchMax)
            {
                rectTransform.anchorMax = Vector2.LerpUnclamped( move.rect.startAnchMax, move.rect.endAnchMax, par );
            }
            if (move.pivot)
            {
                rectTransform.pivot = ( Vector2.LerpUnclamped( move.rect.startPivot, move.rect.endPivot, par ) );
            }
            if (move.size)
            {
                rectTransform.sizeDelta = Vector2.LerpUnclamped( move.rect.startSize, move.rect.endSize, par );
            }
        }
    }

	IEnumerator moving( Move move )
    {
        yield return new WaitForSeconds( move.delay );
        float t = 0;
        // The loop is timed, not counted: with animTime 0.15 and frames of about 0.016 s, roughly
        // ten steps run before t passes animTime.
        while (move.animTime >= t)
        {
            float par = t / move.animTime;
            par = move.ease( par );
            moveTo( move, par );
            t += Time.deltaTime;
            yield return null;
        }
        // The loop usually stops short of t equal to animTime, so this final call snaps to the
        // exact end values before the callback runs.
        moveTo( move, 1 );
        if (move.callback != null)
        {
            move.callback();
        }
    }

    public Coroutine executeWithDelay( NoParam func )
    {
        return StartCoroutine( delayed( func ) );
    }

    public Coroutine executeWithDelay( NoParam func, float delay )
    {
        return StartCoroutine( delayed( func, delay ) );
    }

    /// <summary>
    /// WaitForSeconds counts scaled game time.
    /// </summary>
    IEnumerator delayed( NoParam func, float delay )
    {
        yield return new WaitForSeconds( delay );
        func();
    }

    /// <summary>
    /// Waits exactly one frame before calling func.
    /// </summary>
    IEnumerator delayed( NoParam func )
    {
        yield return null;
        func();
    }
}
