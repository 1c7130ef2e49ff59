/*
 * Drives one board cell: its shown value, a 3x3 grid of pencil notes and a background color. Start
 * subscribes to the board's selection and found events and to the timer's pause and continue. On
 * each selection change every cell recolors itself as selected, same value, same row, column or
 * box, or unrelated, and tints a wrong value red. setSolution handles a number entry: it records a
 * mistake or marks the cell found, clears that digit from peer notes, then ends the game or blinks
 * a completed row, column or box.
 */
using UnityEngine;
using UnityEngine.UI;

public class CellScript : MonoBehaviour {

    public Text numberText;
    public Text noteText;
    public Image selected;
    public Image border;

    /// <summary>
    /// Each digit is replaced by its localized form or by two spaces, so the 3x3 layout keeps its
    /// shape.
    /// </summary>
    const string noteTemplate = "1  2  3\n4  5  6\n7  8  9";
  
    public Cell cell;
    public string displayValue;
    /// <summary>
    /// Index n-1 holds the note for digit n.
    /// </summary>
    public bool[] notes = new bool[9];

    static Color selectedColor = ColorManager.Color("cfdffa"); 
    static Color textColor = ColorManager.Color(66, 85, 126); 
    static Color foundTextColor = ColorManager.Color(74, 144, 226);
    static Color markColor = ColorManager.Color(207, 223, 250); 
    static Color highlightColor = ColorManager.Color(239, 245, 255); 
    static Color falseTextColor = ColorManager.Color(208, 2, 27, 30);
    /// <summary>
    /// Set by BoardController.Awake before any cell is built.
    /// </summary>
    public static float cellSize;

    public bool found;
    /// <summary>
    /// Local copy set from the model; hide reads it and setSolution clears it, while the model's
    /// cell.hidden stays as loaded.
    /// </summary>
    bool hidden;

   
    // Use this for initialization
    void Start () {
        BoardController.instance.onSelectedCellChanged += handleSelectedChanged;
        BoardController.instance.onCellFound += handleCellFound;
        resetNotes();
        updateNote();
        CustomButton customButton = GetComponent<CustomButton>();
        customButton.onClicked = onClicked;
        customButton.onLongClicked = onLongClicked;
        Timer.instance.onContinue += openCell;
        Timer.instance.onPause += disableCell;
    }

    /// <summary>
    /// Needs children at BG/Selected, BG/Number and BG/NoteText; the timer's pause hides them so
    /// the board cannot be read while paused.
    /// </summary>
    public void openCell()
    {
        transform.Find("BG/Selected").gameObject.SetActive(true);
        transform.Find("BG/Number").gameObject.SetActive(true);
        transform.Find("BG/NoteText").gameObject.SetActive(true);
    }

    public void disableCell()
    {

        transform.Find("BG/Selected").gameObject.SetActive(false);
        transform.Find("BG/Number").gameObject.SetActive(false);
        transform.Find("BG/NoteText").gameObject.SetActive(false);
    }

    public void resetNotes()
    {
        for(int i = 0; i < notes.Length; i++)
        {
            notes[i] = false;
        }
        updateNote();
    }

 
    /// <summary>
    /// n runs from 1 to 9; board listeners are notified before the note flips.
    /// </summary>
    public void toggleNote(int n)
    {
        BoardController.instance.stateUpdate();
        notes[n - 1] = !notes[n-1];
        updateNote();
    }
 
    /// <summary>
    /// Example: with only note 1 set, the first line "1  2  3" becomes "1" followed by spaces, and
    /// the other two lines become all spaces.
    /// </summary>
    public void updateNote()
    {

        string noteString = noteTemplate;
        for (int i = 0; i < notes.Length; i++)
        {
            if (!notes[i])
            {
                string s = (i + 1).ToString();
               
                noteString = noteString.Replace(s, "  ");
            }
            else
            {
                string s = (i + 1).ToString();
                noteString = noteString.Replace(s, LocalizedNumbers.ToLocalString(s));
            }

        }
        noteText.text = noteString;
    }

    public void setNumber(string n)
    {
        displayValue = LocalizedNumbers.ToLocalString(n);
        numberText.text = displayValue;
        numberText.color = textColor;
    }

    /// <summary>
    /// Given cells show their number; hidden cells show nothing and store " " as displayValue, the
    /// marker that handleSelectedChanged and erase treat as empty.
    /// </summary>
    public void setNumber(Cell c)
    {
        cell = c;
        numberText.color = textColor;
        if (!cell.hidden)
        {
            displayValue = LocalizedNumbers.ToLocalString(cell.number);
            numberText.text = displayValue;
        }
        else
        {
            numberText.text = string.Empty;

            displayValue = " ";
        }
        found = cell.found;
    }

    public void setHidden(bool h)
    {
        hidden = h;
    }

    /// <summary>
    /// Hides the number only while the cell is still hidden.
    /// </summary>
    public void hide()
    {
        if (hidden) numberText.gameObject.SetActive(false);
    }

    public void show()
    {
        numberText.text = displayValue;
        numberText.gameObject.SetActive(true);
    }


    public void onClicked()
    {
        BoardController.instance.setSelectedCell(this);
        NoteController.instance.closePopUp();
    }

    /// <summary>
    /// The notes popup opens only for hidden, unfound cells, after any open popup is closed.
    /// </summary>
    public void onLongClicked()
    {
        if (cell.found) return;
        if (!cell.hidden) return;

        BoardController.instance.setSelectedCell(this);
        NoteController.instance.closePopUp();
        NoteController.instance.openPopUp(this);
        Debug.Log("long clicked");
    }

 
    /// <summary>
    /// Runs on every cell for each selection change. Peers share X, share Y, or share both groupRow
    /// and groupCollum. Equal-value marking applies only to cells whose model is not hidden; hidden
    /// cells are highlighted as peers or cleared.
    /// </summary>
    public void handleSelectedChanged()
    {
        if (BoardController.selected == null) return;

        if (BoardController.selected == this)
        {
            mark();
            return;
        }

        else
        {
           
            if (cell.hidden)
            {
                if (BoardController.selected.cell.X == cell.X || BoardController.selected.cell.Y == cell.Y || (BoardController.selected.cell.groupCollum == cell.groupCollum && BoardController.selected.cell.groupRow == cell.groupRow))
                {
                    highlight();
                }
                else
                        unSelectedAnim();

                
            }

            else
            {
                if (BoardController.selected.displayValue == displayValue)
                {
                    mark();
                }
                else if (BoardController.selected.cell.X == cell.X || BoardController.selected.cell.Y == cell.Y || (BoardController.selected.cell.groupCollum == cell.groupCollum && BoardController.selected.cell.groupRow == cell.groupRow))
                {
                    highlight();
                }
                else
                    unSelectedAnim();
            }

        }


        if (cell.found)
        {
            numberText.color = foundTextColor;
        }



        // A shown value that is not the localized solution and is not blank tints the background
        // red, overriding the mark or highlight set above.
        if (LocalizedNumbers.ToLocalString(cell.number) != displayValue && displayValue!= string.Empty && displayValue != " ")
        {
            selected.color = falseTextColor;
            Debug.Log("***false text***  -"+numberText.text+"-");
        }
    }

    /// <summary>
    /// Clears the found digit's note from every peer, including the found cell itself.
    /// </summary>
    public void handleCellFound(Cell c)
    {
        if ((c.X == cell.X || c.Y == cell.Y || (cell.groupRow == c.groupRow && cell.groupCollum == c.groupCollum)))
        {

            notes[c.number - 1] = false;
            updateNote();
        }
    }


    private void mark()
    {
        selected.color = markColor;
    }
    private void highlight()
    {
        selected.color = highlightColor;
    }

 

    private void selectedAnim()
    {
        transform.SetAsLastSibling();
        selected.color = selectedColor;
        selected.changeAlpha(1f);
    }

    private void unSelectedAnim()
    {
        selected.color = Color.white;
        selected.changeAlpha(0);
    }

    public void setHint()
    {

        setSolution(cell.number);
    }

    /// <summary>
    /// Order matters: the found event fires before the selection event, so peer notes are cleared
    /// before cells recolor. A wrong entry adds a mistake and is not marked found, so the cell can
    /// be entered again; reaching Game.maxMistakes opens game over. After a correct or wrong entry
    /// the board is checked for the end, or else the row, column and group.
    /// </summary>
    public void setSolution(int n)
    {
        if (cell.found) return;
        if (!cell.hidden) return;
        BoardController.instance.stateUpdate();
        displayValue = LocalizedNumbers.ToLocalString(n);
        numberText.text = displayValue;
        numberText.color = ColorManager.Color(65, 84, 128);
        numberText.gameObject.SetActive(true);
        hidden = false;
        resetNotes();
        updateNote();
        if (n == cell.number) BoardController.instance.triggerCellFound(cell);
        if (BoardController.instance.onSelectedCellChanged != null)
        {
            BoardController.instance.onSelectedCellChanged();
        }
        
        
        if (n != cell.number)
        {
            selected.color = falseTextColor;

            BoardController.game.mistakes++;
            PlayerPrefsManager.SetMistakes(BoardController.game.mistakes,
            BoardController.game.difficulty);

            UIController.instance.updateMistakes();

            if (BoardController.game.mistakes >= Game.maxMistakes)
            {
                UIController.instance.openGameOver();
            }
        }

        else
        {

            cell.found = true;
            numberText.color = foundTextColor;
            StateController.instance.cellFound(cell);
        }

       if ( BoardController.instance.checkGameEnd()) BoardController.instance.gameEnd(cell);
        else
        {
            checkRow();
            checkCollum();
            checkGroup();
        }
    }

    /// <summary>
    /// Scans the nine cells sharing this cell's Y and blinks them all once none is hidden and
    /// unfound, delayed by 0.05 s per step of X+Y difference; e.g. a cell two steps away blinks
    /// after 0.1 s.
    /// </summary>
    void checkRow()
    {
        bool done = true;
        Cell[,] board = BoardController.game.board;

        for (int i = 0; i < 9; i++)
        {
            if (board[i, cell.Y].hidden && !board[i, cell.Y].found)
            {
                done = false;
                break;
            }
        }

        if (done)
        {
            for (int i = 0; i < 9; i++)
            {
                Cell c = board[i, cell.Y];
                float fadeTime = cell.Y + cell.X - (c.Y + c.X);
                fadeTime *= 0.05f;
                fadeTime = Mathf.Abs(fadeTime);
                c.cellScript.blink(fadeTime);
            }
        }
    }

    void checkCollum()
    {
        bool done = true;
        Cell[,] board = BoardController.game.board;
        for (int i = 0; i < 9; i++)
        {
            if (board[cell.X, i].hidden && !board[cell.X, i].found)
            {
                done = false;
                break;
            }

        }

        if (done)
        {
            for (int i = 0; i < 9; i++)
            {
                Cell c = board[cell.X, i];
                float fadeTime = cell.Y + cell.X - (c.Y + c.X);
                fadeTime *= 0.05f;
                fadeTime = Mathf.Abs(fadeTime);
                c.cellScript.blink(fadeTime);
            }

        }
    }

    /// <summary>
    /// The cell's parent transform is the group built by fillGroup, so its children are the nine
    /// cells of the box.
    /// </summary>
    void checkGroup()
    {

        bool done = true;
        Cell[,] board = BoardController.game.board;
        Transform groupTransfrom = board[cell.X, cell.Y].cellScript.transform.parent;
        for (int i = 0; i < groupTransfrom.childCount; i++)
        {
            Cell c = groupTransfrom.GetChild(i).GetComponent<CellScript>().cell;
            if (c.hidden && !c.found)
            {
                done = false;
                break;
            }
        }

        if (done)
        {
            for (int i = 0; i < groupTransfrom.childCount; i++)
            {
                Cell c = groupTransfrom.GetChild(i).GetComponent<CellScript>().cell;

                
                float fadeTime = cell.Y + cell.X - (c.Y + c.X);
                fadeTime *= 0.05f;
                fadeTime = Mathf.Abs(fadeTime);
                c.cellScript.blink(fadeTime);
            }

        }
    }


    public void blink()
    {
        fadeIn(0);
    }
    public void blink(float delay)
    {
        fadeIn(delay);
    }

    /// <summary>
    /// Eases the background to markColor over 0.2 s after the delay, then fadeOut eases it to
    /// highlightColor over 0.2 s.
    /// </summary>
    void fadeIn(float delay)
    {
        Debug.Log("BLINK");
        ColorLerp lerp = new ColorLerp(selected);
        lerp.animTime = 0.2f;
        lerp.end = markColor;
        lerp.ease = sinEase;
        lerp.callBack = fadeOut;
        lerp.delay = delay;
        lerp.run();
    }

    void fadeOut()
    {
        ColorLerp lerp = new ColorLerp(selected);
        lerp.animTime = 0.2f;
        lerp.end = highlightColor;
        lerp.ease = cosEase;
        lerp.run();
    }

    /// <summary>
    /// Rises from 0 to 1 and slows near the end.
    /// </summary>
    float sinEase(float par)
    {
        return Mathf.Sin(par * Mathf.PI * 0.5f);
    }

    /// <summary>
    /// sin(x + π/2) equals cos(x), so this falls from 1 at par 0 to 0 at par 1.
    /// </summary>
    float cosEase(float par)
    {
        return Mathf.Sin(par * Mathf.PI * 0.5f + Mathf.PI/2);
    }


    /// <summary>
    /// notes is assigned the state's array itself, so later toggles change that array too.
    /// </summary>
    public void setState(CellState state)
    {
        notes = state.notes;
        setNumber(state.value);
        setHidden(state.hidden);
        if (state.found) numberText.color = foundTextColor;
        updateNote();
    }

    /// <summary>
    /// Reveals the solution and marks the model found; the text ends in foundTextColor.
    /// </summary>
    public void enableCell()
    {
        cell.found = true;
        numberText.gameObject.SetActive(true);
        numberText.color = ColorManager.Color("6C7B9DFF");
        displayValue = LocalizedNumbers.ToLocalString(cell.number);
        numberText.text = displayValue;
        numberText.color = foundTextColor;
    }

}
