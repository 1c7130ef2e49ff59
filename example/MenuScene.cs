// The "Menu" scene: tabs of puzzle lists and the daily challenge, play, settings.
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
    /// <summary>
    /// The names serve as tab button names, LanguageText keys and list page names, and their order
    /// must match the clicks array and each page's index.
    /// </summary>
    static readonly string[] tabs = { "Easy", "Medium", "Hard", "Expert", "Daily" };

    public static void Build()
    {
        Ui.Common();
        // The sound and Firebase objects are added here at the scene root, on top of Ui.Common's
        // objects.
        Ui.Add<SoundManager>("SoundManager", null);
        Ui.Add<FirebaseInit>("FirebaseInit", null);
        GameObject canvas = Ui.Canvas();
        Transform c = canvas.transform;
        canvas.AddComponent<DUI.Invert>();
        MenuController controller = canvas.AddComponent<MenuController>();

        GameObject tabBar = Ui.Make("Tabs", c, 0, 280, 375, 40);
        SwipeController swipe = tabBar.AddComponent<SwipeController>();
        swipe.buttonTexts = new Text[tabs.Length];
        // Tab i gets clicks[i], so adding a tab means extending both arrays in the same order.
        UnityEngine.Events.UnityAction[] clicks = { swipe.onEasyClicked, swipe.onMediumClicked, swipe.onHardClicked, swipe.onExpertClicked, swipe.onDailyClicked };
        for (int i = 0; i < tabs.Length; i++)
        {
            // With a null key Ui.Button adds no Label child; the LanguageText goes on the button
            // object itself with the tab name as key and is stored for the swipe controller.
            Button tab = Ui.Button(tabs[i], tabBar.transform, null, clicks[i]);
            LanguageText label = tab.gameObject.AddComponent<LanguageText>();
            label.key = tabs[i];
            swipe.buttonTexts[i] = label;
        }
        // Start and End are 75 apart, 375 divided by the five tabs.
        swipe.start = Ui.Make("Start", tabBar.transform, -150, -20).transform;
        swipe.end = Ui.Make("End", tabBar.transform, -75, -20).transform;
        swipe.marker = Ui.Make("Marker", tabBar.transform).transform;

        // The pages sit side by side at x = page times 375: Easy 0, Medium 375, Hard 750, Expert
        // 1125, and Daily at 1500.
        GameObject lists = Ui.Make("Lists", c, 0, 0, 375, 560);
        swipe.listHolder = (RectTransform)lists.transform;
        controller.easy = List("Easy", lists.transform, 0);
        controller.normal = List("Medium", lists.transform, 1);
        controller.hard = List("Hard", lists.transform, 2);
        controller.extreme = List("Expert", lists.transform, 3);
        Daily(controller, lists.transform);

        UIFlipper flipper = canvas.AddComponent<UIFlipper>();
        flipper.objs = new[] { tabBar, lists };

        // A menu component on the Play button supplies openGame as its click.
        menu play = Ui.Button("Play", c, "Play").gameObject.AddComponent<menu>();
        play.GetComponent<Button>().onClick.AddListener(play.openGame);
        Ui.Button("SettingsButton", c, "Settings", controller.onSettingsClicked);
        Ui.Settings(c);
        // The popup controller returned here is not kept.
        Ui.Popup(c);
        Ui.Hole(c);
    }

    /// <summary>
    /// A page of the list holder: a Scroll whose rows hold two puzzle previews.
    /// </summary>
    static Scroll List(string name, Transform lists, int page)
    {
        // Each row holds two 170-wide previews at x = -90 and 90, spanning -175 to 175 inside the
        // 375-wide page.
        GameObject row = Ui.Make("Row", null);
        Preview("Left", row.transform, -90);
        Preview("Right", row.transform, 90);
        // Rows are 100 high, with 2 columns and a 560 high page, offset by the page index.
        return Ui.Scroll(name, lists, page * 375, 560, 100, 2, row);
    }

    static void Preview(string name, Transform row, float x)
    {
        GameObject go = Ui.Make(name, row, x, 0, 170, 100);
        PuzzlePreview preview = go.AddComponent<PuzzlePreview>();
        preview.title = Ui.Label("Title", go.transform);
        preview.board = Ui.Label("Board", go.transform);
        ((RectTransform)preview.board.transform).sizeDelta = new Vector2(80, 80);
        preview.tick = Ui.Make("Tick", go.transform);
        preview.tick.AddComponent<Image>();
        preview.locked = Ui.Make("Lock", go.transform);
        preview.locked.AddComponent<Image>();
        // A tap anywhere on the preview calls its openGame.
        go.AddComponent<Button>().onClick.AddListener(preview.openGame);
    }

    static void Daily(MenuController menu, Transform lists)
    {
        // 4 times 375 is 1500, the fifth page slot, matching the Daily tab's index.
        GameObject page = Ui.Make("Daily", lists, 4 * 375, 0, 375, 560);
        menu.dailyContainer = Ui.Make("Container", page.transform).transform;
        menu.dailyHolder = Ui.Make("Holder", menu.dailyContainer).transform;
        menu.monthPrefab = Engine.Prefab(Ui.Make("Month", null));
        // The month name prefab is a bare Text made with no parent.
        menu.monthNamePrefab = Engine.Prefab(Ui.Label("MonthName", null).gameObject);

        GameObject day = Ui.Make("Day", null);
        DailyPreview preview = day.AddComponent<DailyPreview>();
        preview.date = Ui.Label("Date", day.transform);
        preview.count = Ui.Label("Players", day.transform);
        preview.rankObject = Ui.Make("Rank", day.transform);
        preview.rank = Ui.Label("Value", preview.rankObject.transform);
        // Play is hidden at start and calls the preview's onClick.
        Button play = Ui.Button("Play", day.transform, "Play");
        play.onClick.AddListener(preview.onClick);
        preview.playButton = play.gameObject;
        preview.playButton.SetActive(false);
        menu.dailyItemPrefab = Engine.Prefab(day);
    }
}
