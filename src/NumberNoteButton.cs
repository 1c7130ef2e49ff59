/*
 * One digit in the notes popup, shown localized, with its GameObject renamed to the digit. A click
 * toggles that note on NoteController.selectedCell, which must be set, and then refreshes the
 * popup's numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberNoteButton : MonoBehaviour {

    public int number;

	// Use this for initialization
	void Start () {
        GetComponent<Text>().text = LocalizedNumbers.ToLocalString(number);
        gameObject.name = number.ToString();
    }
	
	public void onClick()
    {
        CellScript c = NoteController.selectedCell;
        c.toggleNote(number);
        NoteController.instance.updateNumbers();
    }

    public void setNumber(int n)
    {
        number = n;
        GetComponent<Text>().text = LocalizedNumbers.ToLocalString(number);
        gameObject.name = number.ToString();
    }

}
