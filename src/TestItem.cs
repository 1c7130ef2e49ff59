/*
 * Stores a string and shows it in the linked Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestItem : MonoBehaviour
{

    public string item;
    public Text text;

    public void setItem(string t)
    {
        item = t;
        text.text = t;
    }
}
