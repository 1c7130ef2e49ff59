// The "Game" scene: the board, number buttons, tools, notes, timer, popups and admin buttons.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every comment here documents Build or Cell, because a type's first line carries only its
/// overview.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        // Ui.Common runs before the canvas exists, so its language, animation and ad objects sit
        // at the scene root ahead of everything below.
        Ui.Common();
        GameObject canvas = Ui.Canvas();
        Transform c = canvas.transform;
        // Invert recolours every Graphic under the canvas in night mode, so only objects parented
        // under c are affected; the controllers added next with a null parent are outside it.
        canvas.AddComponent<DUI.Invert>();
        Ui.Add<StateController>("StateController", null);
        UIController ui = Ui.Add<UIController>("UIController", null);
        Timer timer = Ui.Add<Timer>("Timer", null);
        AnimController anim = Ui.Add<AnimController>("AnimController", null);

        // Ui.Make sets localPosition, so (0, 300) is measured from the canvas centre in its 375 by
        // 667 design space, putting this 40 high bar near the top edge.
        GameObject top = Ui.Make("Top", c, 0, 300, 375, 40);
        // The board controller is created here but its fields are filled over the next sections:
        // level label, holder, group and cell prefabs, then the admin buttons.
        BoardController board = Ui.Add<BoardController>("BoardController", null);
        board.levelText = Ui.Label("Level", top.transform);
        ui.mistakeText = Ui.Label("Mistakes", top.transform);
        timer.timeText = Ui.Label("Time", top.transform, "00:00");
        // The pause button's own Image goes to the timer as pause_btn, next to the pause and play
        // sprites.
        Button pause = Ui.Button("Pause", top.transform, "Pause", timer.togglePause);
        timer.pause_btn = pause.GetComponent<Image>();
        timer.pause = Sprite.Create(new Texture2D(1, 1, TextureFormat.RGB24, false), new Rect(0, 0, 1, 1), Vector2.zero);
        timer.play = Sprite.Create(new Texture2D(2, 2, TextureFormat.RGB24, false), new Rect(0, 0, 2, 2), Vector2.zero);
        anim.backButton = Ui.Button("Back", top.transform, "Back", ui.onBackClicked).gameObject;
        Ui.Button("SettingsButton", top.transform, "Settings", ui.onSettingsClicked);
        anim.line = Ui.Make("Line", top.transform);

        GameObject table = Ui.Make("Table", c, 0, 60, 375, 375);
        GameObject boardRect = Ui.Make("Board", table.transform, 0, 0, 302, 302);
        // The board is 302 by 302, so (-151, 151) is its top-left corner, where the holder starts.
        board.boardHolder = Ui.Make("Holder", boardRect.transform, -151, 151).transform;
        // The group template has no parent, so it stays outside the canvas; it gets an empty Cells
        // child before Engine.Prefab takes it.
        GameObject group = Ui.Make("Group", null);
        Ui.Make("Cells", group.transform);
        board.groupPrefab = Engine.Prefab(group);
        board.cellPrefab = Engine.Prefab(Cell());

        GameObject tools = Ui.Make("Tools", c, 0, -130, 375, 50);
        Button hint = Ui.Button("Hint", tools.transform, "Hint", ui.onHintClicked);
        ui.hintText = Ui.Label("Count", hint.transform);
        Ui.Button("Erase", tools.transform, "Erase", ui.onEraseClicked);
        Ui.Button("Undo", tools.transform, "Undo", ui.onUndoClicked);
        // A null key means Ui.Button adds no label; the pencil gets its LanguageText label with
        // key Notes further down, when the note controller takes its Image and label.
        Button pencil = Ui.Button("Pencil", tools.transform, null, ui.onPencilClicked);

        GameObject numbers = Ui.Make("Numbers", c, 0, -200, 375, 60);
        ButtonSpawner spawner = numbers.AddComponent<ButtonSpawner>();
        // The number template is built without a parent, and its Button click calls
        // NumberButton.onClick before it becomes the spawner's buttonTemp.
        GameObject number = Ui.Make("Number", null);
        NumberButton numberButton = number.AddComponent<NumberButton>();
        number.AddComponent<Button>().onClick.AddListener(numberButton.onClick);
        Ui.Label("Num", number.transform);
        spawner.buttonTemp = Engine.Prefab(number);

        NoteController notes = Ui.Add<NoteController>("Notes", c);
        // The 120 by 120 notes popup sits at the note controller's origin with an empty Holder
        // child, and starts hidden.
        notes.popUp = Ui.Make("Popup", notes.transform, 0, 0, 120, 120);
        Ui.Make("Holder", notes.popUp.transform);
        notes.popUp.SetActive(false);
        notes.mid = boardRect.transform;
        // The note template carries a Text and a Button whose click calls
        // NumberNoteButton.onClick.
        GameObject note = Ui.Make("Note", null);
        note.AddComponent<Text>();
        NumberNoteButton noteButton = note.AddComponent<NumberNoteButton>();
        note.AddComponent<Button>().onClick.AddListener(noteButton.onClick);
        notes.numberPrefab = Engine.Prefab(note);
        notes.buttonLogo = pencil.GetComponent<Image>();
        notes.buttonLabel = Ui.Label(pencil.transform, "Label", "Notes");

        // The pause block has the Table's position and size, (0, 60) and 375 by 375, so it covers
        // the board while shown; it starts hidden.
        timer.pauseBlock = Ui.Make("PauseBlock", c, 0, 60, 375, 375);
        Ui.Label(timer.pauseBlock.transform, "Label", "Paused");
        timer.pauseBlock.SetActive(false);

        // The popup controller keeps its own transparent Fade and zero-scaled Holder; the three
        // popups below go under a separate Popups object instead.
        PopupController popupController = Ui.Popup(c);
        GameObject popups = Ui.Make("Popups", c);
        ui.gameoverPopup = Ui.Make("GameOver", popups.transform);
        Ui.Label(ui.gameoverPopup.transform, "Title", "GameOver");
        // The Continue button is kept as ui.mistakeButton, and the Watch button on the no-hint
        // popup as ui.hintButton.
        ui.mistakeButton = Ui.Button("Continue", ui.gameoverPopup.transform, "Continue", ui.onAdForContinueClicked);
        Ui.Button("Restart", ui.gameoverPopup.transform, "Restart", ui.onRestartClicked);
        Ui.Button("Menu", ui.gameoverPopup.transform, "Menu", ui.onMenuClicked);
        ui.gameendPopup = Ui.Make("GameEnd", popups.transform);
        Ui.Label(ui.gameendPopup.transform, "Title", "Completed");
        timer.endtime = Ui.Label("Time", ui.gameendPopup.transform);
        Ui.Button("Next", ui.gameendPopup.transform, "Next", ui.onNextLevelClicked);
        Ui.Button("Restart", ui.gameendPopup.transform, "Restart", ui.onRestartClicked);
        Ui.Button("Menu", ui.gameendPopup.transform, "Menu", ui.onMenuClicked);
        ui.nohintPopup = Ui.Make("NoHint", popups.transform);
        Ui.Label(ui.nohintPopup.transform, "Title", "NoHints");
        ui.hintButton = Ui.Button("Watch", ui.nohintPopup.transform, "WatchVideo", ui.onAdForHintClicked);
        // Close on the no-hint popup calls popOut on this scene's popup controller, not a
        // UIController method.
        Ui.Button("Close", ui.nohintPopup.transform, "Close", popupController.popOut);
        // All three popups start inactive.
        foreach (Transform popup in new[] { ui.gameoverPopup.transform, ui.gameendPopup.transform, ui.nohintPopup.transform }) popup.gameObject.SetActive(false);

        // The admin buttons pass a null key, so they get no labels, and their clicks go straight
        // to BoardController methods.
        GameObject admin = Ui.Make("Admin", c, 0, -300);
        Ui.Button("Finish", admin.transform, null, board.finishGame);
        Ui.Button("Fill", admin.transform, null, board.fillGame);
        Ui.Button("Restart", admin.transform, null, board.restart);
        GameButton gameButton = Ui.Add<GameButton>("GameButton", c);
        gameButton.gameObject.AddComponent<Button>().onClick.AddListener(gameButton.openGame);
        ((RectTransform)gameButton.transform).sizeDelta = new Vector2(60, 60);

        // The flipper is handed the tool row and the number row.
        UIFlipper flipper = canvas.AddComponent<UIFlipper>();
        flipper.objs = new[] { tools, numbers };
        // Settings and Hole come last; the hole is 3000 by 3000 at the canvas centre.
        Ui.Settings(c);
        Ui.Hole(c);
    }

    /// <summary>
    /// The cell prefab: a long-pressable square with its number and its notes.
    /// </summary>
    static GameObject Cell()
    {
        // The cell template has no parent, and the CellScript it carries gets the four graphics
        // below.
        GameObject cell = Ui.Make("Cell", null);
        CellScript script = cell.AddComponent<CellScript>();
        cell.AddComponent<CustomButton>();
        // The cell's own Image is the border; the BG child holds the selection image and the
        // number and note labels.
        script.border = cell.AddComponent<Image>();
        GameObject bg = Ui.Make("BG", cell.transform);
        script.selected = Ui.Add<Image>("Selected", bg.transform);
        script.numberText = Ui.Label("Number", bg.transform);
        script.noteText = Ui.Label("NoteText", bg.transform);
        return cell;
    }
}
