// Stand-in for the ArabicText component of the Arabic support plug-in: its Text is copied into the
// Text on its object every frame, without the plug-in's letter shaping.
using UnityEngine;

public class ArabicText : MonoBehaviour
{
    public string Text;

    void Update()
    {
        GetComponent<UnityEngine.UI.Text>().text = Text;
    }
}
