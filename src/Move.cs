/*
 * Describes one animation of a GameObject's Transform and, if present, its RectTransform, for
 * Moves.instance to run. The constructor copies every current value into both start and end, so an
 * end left untouched equals its start. run sets one flag for each value pair that differs and
 * hands the Move to startMove, so end values, delay, animTime, ease and callback must be set
 * before run. An Ease maps progress to an eased value, and linear is the default.
 */
using UnityEngine;

public delegate float Ease(float par);

/// <summary>
/// One animation run by Moves. Start and end values are read from the object when it is made;
/// callers set the end values they want, and run() animates every value whose start and end differ.
/// </summary>
public class Move
{
    public class TransformValues
    {
        public GameObject obj;
        public Vector3 startLocalPosition, endLocalPosition;
        public Vector3 startPosition, endPosition;
        public Vector3 startScale, endScale;
    }

    public class RectValues
    {
        public RectTransform rect;
        public Vector2 startPosition, endPosition;
        public Vector2 startAnchMin, endAnchMin;
        public Vector2 startAnchMax, endAnchMax;
        public Vector2 startPivot, endPivot;
        public Vector2 startSize, endSize;
    }

    public TransformValues obj = new TransformValues();
    public RectValues rect = new RectValues();
    /// <summary>
    /// Movement defaults to local coordinates.
    /// </summary>
    public MoveType moveType = MoveType.LOCAL;
    public float delay;
    public float animTime;
    public Ease ease = linear;
    public NoParam callback;

    /// <summary>
    /// These flags are written by run, one per start and end pair.
    /// </summary>
    public bool localPos, worldPos, scale, anchPos, anchMin, anchMax, pivot, size;

    public Move(GameObject go)
    {
        Transform t = go.transform;
        obj.obj = go;
        obj.startLocalPosition = obj.endLocalPosition = t.localPosition;
        obj.startPosition = obj.endPosition = t.position;
        obj.startScale = obj.endScale = t.localScale;

        RectTransform r = go.GetComponent<RectTransform>();
        rect.rect = r;
        // Without a RectTransform the rect values stay at their zero defaults, with start equal to
        // end, so run leaves their flags false.
        if (r != null)
        {
            rect.startPosition = rect.endPosition = r.anchoredPosition;
            rect.startAnchMin = rect.endAnchMin = r.anchorMin;
            rect.startAnchMax = rect.endAnchMax = r.anchorMax;
            rect.startPivot = rect.endPivot = r.pivot;
            rect.startSize = rect.endSize = r.sizeDelta;
        }
    }

    public Coroutine run()
    {
        // The flags are fixed here, so changing end values after run does not change which values
        // are animated.
        localPos = obj.startLocalPosition != obj.endLocalPosition;
        worldPos = obj.startPosition != obj.endPosition;
        scale = obj.startScale != obj.endScale;
        anchPos = rect.startPosition != rect.endPosition;
        anchMin = rect.startAnchMin != rect.endAnchMin;
        anchMax = rect.startAnchMax != rect.endAnchMax;
        pivot = rect.startPivot != rect.endPivot;
        size = rect.startSize != rect.endSize;
        return Moves.instance.startMove(this);
    }

    /// <summary>
    /// Linear easing returns progress unchanged: 0.25 gives 0.25.
    /// </summary>
    internal static float linear(float par)
    {
        return par;
    }
}
