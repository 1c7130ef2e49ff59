/*
 * Feeds each line of a text asset through an ArabicText component and logs the combined output
 * shown by the linked UI Text. A coroutine waits 5 seconds, then handles the lines one at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Converter : MonoBehaviour
{
    public TextAsset asset;
    public ArabicText arabic;
    public UnityEngine.UI.Text text;
	void Start ()
    {
        startConvert();
	}

    void startConvert()
    {
        StartCoroutine(convertAll());
    }

    IEnumerator convertAll()
    {
        yield return new WaitForSeconds(5f);
        string [] myArray = asset.text.Split('\n');
        string result = string.Empty;
        foreach (var item in myArray)
        {
            arabic.Text = item;
            Debug.Log(item);
            // Five frames pass before text.text is read, giving ArabicText time to update the
            // display for this line; four more pass before the next line is set.
            yield return null;
            yield return null;
            yield return null;
            yield return null;
            yield return null;
            result += text.text + "\n";
            yield return null;
            yield return null;
            yield return null;
            yield return null;
        }

        Debug.Log(result);
    }
}
