/*
 * Digit key 1–9 made by ButtonSpawner; a click enters its number into the selected cell through
 * setSolution, then closes the notes popup.
 */
using UnityEngine;

public class NumberButton : MonoBehaviour {

    public int number;
  public void setNumber(int n)
    {
        number = n;
      transform.Find("Num").GetComponent<UnityEngine.UI.Text>().text = number.ToString();
    }

    public void onClick()
    {
        if(BoardController.selected != null)
        BoardController.selected.setSolution(number);
        NoteController.instance.closePopUp();
    }
}
