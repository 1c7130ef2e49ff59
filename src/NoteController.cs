/*
 * Shows the pencil-note popup for a board cell. Nine number buttons are built once in Awake, and
 * the popup is placed beside the chosen cell on the side facing the board's middle. Each button's
 * text colour shows whether that note is set on the cell. openPopUp, closePopUp and togglePopUp
 * keep the static open flag and the pencil button's label colour in step. updateNumbers reads the
 * static selectedCell, which openPopUp sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoteController : MonoBehaviour
{
    public static NoteController instance;
    public static CellScript selectedCell;
    public GameObject popUp;
    public Transform mid;
    public GameObject numberPrefab;
    static Color activeColor = ColorManager.Color(65, 84, 128);
    static Color deactiveColor = ColorManager.Color(227, 227, 229);

    numberBtn[] numbers;
    public Image buttonLogo;
    public LanguageText buttonLabel;
    static bool open;

    static Color activeButtonColor = ColorManager.Color("4A90E2FF");
    static Color PassiveButtonColor = ColorManager.Color("002856FF");

    void Awake()
    {
        instance = this;
        numbers = new numberBtn[9];
        // open is static, so each new controller resets it and starts with the popup treated as
        // closed.
        open = false;

        var holder = popUp.transform.Find("Holder");
        for (int i = 0; i < 9; i++)
        {
            var numberObject = Instantiate(numberPrefab);
            numberObject.transform.SetParent(holder);
            numberObject.transform.localScale = Vector3.one;
            // numbers holds structs, and indexing the array writes into the element itself rather
            // than a copy, so these assignments stick.
            numbers[i].obj = numberObject;
            numbers[i].btn = numberObject.GetComponent<NumberNoteButton>();
            numbers[i].text = numberObject.GetComponent<Text>();
            // Buttons are numbered 1 to 9, so note index i belongs to number i + 1.
            numbers[i].btn.setNumber(i + 1);
        }
    }

    public void openPopUp(CellScript cell)
    {
        open = true;
        switchToActive();
        selectedCell = cell;
        Vector2 pivot = Vector2.zero;

        Vector2 offset;
        Vector2 offsetY;
        // A cell left of mid anchors the popup's left edge and shifts it one cell right; otherwise
        // the popup's right edge sits on the cell. Vertically, a cell below mid anchors the bottom
        // edge and shifts it one cell down; otherwise the top edge sits on the cell.
        if (cell.transform.position.x <= mid.position.x)
        {
            pivot.x = 0;
            offset = Vector2.right * CellScript.cellSize;
        }
        else
        {
            pivot.x = 1;
            offset = Vector2.zero;
        }
        if (cell.transform.position.y <= mid.position.y)
        {
            pivot.y = 0;
            offsetY = Vector2.down * CellScript.cellSize;
        }
        else
        {
            pivot.y = 1;
            offsetY = Vector2.zero;
        }
        // Both offsets get an extra tenth of a cell left and down. With cellSize 100 and a cell in
        // the lower left, the total offset is (90, -110).
        offset += Vector2.left * CellScript.cellSize * 0.1f;
        offsetY += Vector2.down * CellScript.cellSize * 0.1f;
        var rectTransform = popUp.GetComponent<RectTransform>();
        var sRect = cell.GetComponent<RectTransform>();

        // The pivot is set before the position so the cell's position lands on the chosen corner;
        // the offset is then added to anchoredPosition.
        rectTransform.pivot = pivot;
        popUp.transform.position = cell.transform.position;
        rectTransform.anchoredPosition += offset + offsetY;
        popUp.SetActive(true);
        updateNumbers();
    }

    public void updateNumbers()
    {
        // With no cell chosen, the colours are left unchanged.
        if (selectedCell == null)
            return;

        for (int i = 0; i < 9; i++)
        {
            if (selectedCell.notes[i])
                numbers[i].text.color = activeColor;
            else
                numbers[i].text.color = deactiveColor;
        }
    }

    public void closePopUp()
    {
        open = false;
        popUp.SetActive(false);
        switchToPassive();
    }

    public void togglePopUp()
    {
        if (open)
        {
            closePopUp();
        }
        else
        {
            // Opens for BoardController.selected; UIController.onPencilClicked calls this only
            // when that is not null.
            openPopUp(BoardController.selected);
        }
    }

    void switchToPassive()
    {
        buttonLabel.color = PassiveButtonColor;
    }

    void switchToActive()
    {
        buttonLabel.color = activeButtonColor;
    }
}

public struct numberBtn
{
    public GameObject obj;
    public NumberNoteButton btn;
    public Text text;
}
