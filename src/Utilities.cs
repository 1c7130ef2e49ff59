/*
 * reset gives a re-parented transform unit scale, the local origin and identity world rotation.
 * SetText assigns a value to a UI Text.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Utilities {

    public static void reset(this Transform transform)
    {
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        transform.rotation = Quaternion.identity; 
    }

    public static void SetText(this Text text, string value)
    {
        text.text = value;
    }

}
