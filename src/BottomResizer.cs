using UnityEngine;
using UnityEngine.UI;

public class BottomResizer : MonoBehaviour {

    public RectTransform board;

	// Use this for initialization
	void Start () {
        resize();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void resize()
    {
        // offsetMax is negated below, so the top edge moves down by the board's height.
        Vector2 height = GetComponent<RectTransform>().offsetMax;
        height.y = board.sizeDelta.y;
        GetComponent<RectTransform>().offsetMax = -height;

    }
}
