/*
 * Tells a short press from a long one: pointer down starts a half-second timer coroutine, and
 * pointer up stops it and calls onClicked only if the timer has not already called onLongClicked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A press shorter than longPressTime calls onClicked on release; holding it that long calls
/// onLongClicked instead.
/// </summary>
public class CustomButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    const float longPressTime = 0.5f;
    public NoParam onClicked;
    public NoParam onLongClicked;
    Coroutine holding;
    bool longPressed;

    public void OnPointerDown(PointerEventData eventData)
    {
        longPressed = false;
        holding = StartCoroutine(waitLongPress());
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Stopping the timer here keeps a release made before half a second from also counting as
        // a long press.
        StopCoroutine(holding);
        if (!longPressed && onClicked != null)
        {
            onClicked();
        }
    }

    IEnumerator waitLongPress()
    {
        yield return new WaitForSeconds(longPressTime);
        // Set before the callback, so the later release skips onClicked.
        longPressed = true;
        if (onLongClicked != null)
        {
            onLongClicked();
        }
    }
}
