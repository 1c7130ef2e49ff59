// Builders for the scenes' objects: what Unity's scene files hold, made in code.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Ui
{
    /// <summary>
    /// Creates a GameObject at the scene root when parent is null; with the defaults it sits at the
    /// parent's origin with zero size.
    /// </summary>
    public static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float width = 0, float height = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        // The position is set after SetParent, so x and y are local to the parent, not kept from
        // the world position.
        go.transform.localPosition = new Vector3(x, y, 0);
        // SetParent keeps world scale by changing local scale under a scaled canvas, so scale is
        // reset to one afterwards.
        go.transform.localScale = Vector3.one;
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go;
    }

    /// <summary>
    /// Adds the component to a new object of zero size at the parent's origin.
    /// </summary>
    public static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Shows text as given, untranslated, unlike the LanguageText overload below, which takes the
    /// parent first and a key.
    /// </summary>
    public static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    public static LanguageText Label(Transform parent, string name, string key)
    {
        LanguageText label = Add<LanguageText>(name, parent);
        label.key = key;
        return label;
    }

    /// <summary>
    /// A button with a translated label, calling the listeners in order when tapped.
    /// </summary>
    public static Button Button(string name, Transform parent, string key, params UnityAction[] listeners)
    {
        // The Image gives the button a graphic; a null key leaves it without a Label child.
        Button button = Add<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        if (key != null) Label(button.transform, "Label", key);
        // Listeners are added in argument order, and none is allowed.
        foreach (UnityAction listener in listeners) button.onClick.AddListener(listener);
        return button;
    }

    /// <summary>
    /// A page holding a Scroll of recycled items, each showing a copy of the row prefab.
    /// </summary>
    public static Scroll Scroll(string name, Transform parent, float x, float height, float itemHeight, int column, GameObject row)
    {
        // The page and its container are both 375 wide and height high.
        GameObject page = Make(name, parent, x, 0, 375, height);
        Scroll scroll = page.AddComponent<Scroll>();
        scroll.container = Make("Container", page.transform, 0, 0, 375, height).transform;
        scroll.containerRect = (RectTransform)scroll.container;
        // Top is anchored at the page's top edge, as in the scene: its parent stands there.
        scroll.top = Make("Top", Make("TopEdge", page.transform, 0, height / 2).transform).transform;
        scroll.bot = Make("Bot", page.transform, 0, -height / 2).transform;
        scroll.itemSize = new Vector2(375, itemHeight);
        scroll.deceleration = 5;
        scroll.column = column;
        // The item template has a ScrollItem and a Holder image; the row passed in becomes a
        // separate scrollItem prefab.
        GameObject item = Make("item", null);
        item.AddComponent<ScrollItem>();
        Add<Image>("Holder", item.transform);
        scroll.itemPrefab = Engine.Prefab(item);
        scroll.scrollItem = Engine.Prefab(row);
        return scroll;
    }

    public static GameObject Canvas()
    {
        // The canvas is centred on the screen in pixels and scaled so its 375 design width fills
        // the screen width; a 750 pixel wide screen gives scale 2.
        GameObject canvas = Make("Canvas", null, Screen.width / 2f, Screen.height / 2f, 375, 667);
        canvas.transform.localScale = Vector3.one * (Screen.width / 375f);
        return canvas;
    }

    /// <summary>
    /// The objects every scene starts with: the texts first, then the animations and the ads.
    /// </summary>
    public static void Common()
    {
        // Creation order: texts, then Moves, then ads.
        Add<AutoLanguage>("AutoLanguage", null);
        Add<Moves>("Moves", null);
        Add<AdManager>("AdManager", null);
        Add<MopupController>("Ads", null);
    }

    public static PopupController Popup(Transform canvas)
    {
        PopupController popup = Add<PopupController>("Popup", canvas);
        popup.fade = Add<Image>("Fade", popup.transform);
        // The fade starts as fully transparent black, and the holder starts at zero scale.
        popup.fade.color = new Color(0, 0, 0, 0);
        popup.holder = Make("Holder", popup.transform).transform;
        popup.holder.localScale = Vector3.zero;
        return popup;
    }

    public static void Hole(Transform canvas)
    {
        // 3000 by 3000 equals HoleController's open size, so the hole starts open.
        GameObject hole = Make("Hole", canvas, 0, 0, 3000, 3000);
        hole.AddComponent<HoleController>();
        hole.AddComponent<Image>();
    }

    public static ToggleButton Toggle(string name, Transform parent, string key)
    {
        ToggleButton toggle = Add<ToggleButton>(name, parent);
        Label(toggle.transform, "Label", key);
        // The On label starts hidden and Off shown; the toggle's own click calls toggle.toggle.
        toggle.onObject = Label("On", toggle.transform, "ON").gameObject;
        toggle.offObject = Label("Off", toggle.transform, "OFF").gameObject;
        toggle.onObject.SetActive(false);
        toggle.button = (RectTransform)Make("Knob", toggle.transform).transform;
        toggle.fill = Add<Image>("Fill", toggle.transform);
        Button button = toggle.gameObject.AddComponent<Button>();
        button.onClick.AddListener(toggle.toggle);
        return toggle;
    }

    /// <summary>
    /// The settings panel with its language panel, in the menu and in the game.
    /// </summary>
    public static SettingsController Settings(Transform canvas)
    {
        SettingsController settings = Add<SettingsController>("Settings", canvas);
        GameObject panel = Make("Panel", settings.transform, 0, 0, 375, 667);
        settings.holder = (RectTransform)panel.transform;
        Label(panel.transform, "Title", "Settings");
        // Each settings listener is added after the toggle's own toggle.toggle listener.
        settings.soundToggle = Toggle("Sound", panel.transform, "Sound");
        settings.soundToggle.GetComponent<Button>().onClick.AddListener(settings.toggleSound);
        settings.timerToggle = Toggle("Timer", panel.transform, "Timer");
        settings.timerToggle.GetComponent<Button>().onClick.AddListener(settings.toggleTimer);
        settings.nightModeToggle = Toggle("Night", panel.transform, "NightMode");
        settings.nightModeToggle.GetComponent<Button>().onClick.AddListener(settings.toggleNightMode);
        Button language = Button("Language", panel.transform, "Language", settings.onLanguageClicked);
        settings.language = Label("Value", language.transform);
        Button("Contact", panel.transform, "ContactUs", settings.onContactUsClick);
        Button("Rate", panel.transform, "RateUs", settings.onRateUsClick);
        Button reset = Button("Reset", panel.transform, "Reset");
        // The reset button carries its own AdminMenu, whose resetGame is its click.
        reset.onClick.AddListener(reset.gameObject.AddComponent<AdminMenu>().resetGame);
        Button("Close", panel.transform, "Close", settings.onCloseClick);

        GameObject languagePanel = Make("LanguagePanel", settings.transform);
        LanguageSelector selector = languagePanel.AddComponent<LanguageSelector>();
        // The language buttons pass a null key, so their names are fixed text, the same in either
        // language, and each passes its own string to selectLanguage.
        Button("English", languagePanel.transform, null, () => selector.selectLanguage("english")).gameObject.AddComponent<Text>().text = "English";
        Button("Arabic", languagePanel.transform, null, () => selector.selectLanguage("arabic")).gameObject.AddComponent<Text>().text = "العربية";
        // The language panel starts hidden.
        languagePanel.SetActive(false);
        settings.languagePanel = languagePanel;
        return settings;
    }
}
