// The "Tools" scene: the board generator, the Arabic converter, a test scroll list and widgets.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static class ToolsScene
{
    public static void Build()
    {
        Ui.Add<AutoLanguage>("AutoLanguage", null);
        Ui.Add<Moves>("Moves", null);
        Ui.Add<BoardGenerator>("BoardGenerator", null);
        Ui.Add<ScreenShot>("ScreenShot", null);
        Ui.Add<FirebaseInit>("FirebaseInit", null);
        Ui.Add<SoundManager>("SoundManager", null);
        GameObject canvas = Ui.Canvas();
        Transform c = canvas.transform;

        Text converted = Ui.Label("Converter", c);
        Converter converter = converted.gameObject.AddComponent<Converter>();
        converter.text = converted;
        converter.arabic = converted.gameObject.AddComponent<ArabicText>();
        converter.asset = Resources.Load<TextAsset>("Languages/arabic");

        Text row = Ui.Label("TestRow", null);
        row.gameObject.AddComponent<TestItem>().text = row;
        Ui.Scroll("TestList", c, 0, 400, 60, 1, row.gameObject).gameObject.AddComponent<ScrollTest>();

        SlideAnimator slide = Ui.Add<SlideAnimator>("Slide", c);
        Ui.Label("Label", slide.transform, "Slide");
        Ui.Button("SlideOut", c, null, () => slide.toLeft(0.3f));
        Ui.Button("SlideIn", c, null, () => slide.toRight(0.3f));
        Ui.Toggle("Toggle", c, "Sound");
        SnapShotCapture snapshot = Ui.Add<SnapShotCapture>("Snapshot", c);
        snapshot.img = Ui.Add<Image>("Image", c);
        snapshot.img.gameObject.SetActive(false);
        snapshot.gameObject.AddComponent<Button>().onClick.AddListener(snapshot.getimg);
        // Bottom stretches over the canvas: its parent stands at the canvas's top-right corner, where
        // its upper anchor would be.
        GameObject bottom = Ui.Make("Bottom", Ui.Make("Corner", c, 187.5f, 333.5f).transform, -187.5f, -333.5f, 375, 667);
        bottom.AddComponent<BottomResizer>().board = (RectTransform)Ui.Make("Board", c, 0, 60, 302, 302).transform;
    }
}

/// <summary>
/// The host's test list: hands the scroll a TestAdapter of the numbers 0 to 49.
/// </summary>
public class ScrollTest : MonoBehaviour
{
    void Start()
    {
        var numbers = new ArrayList();
        for (int i = 0; i < 50; i++) numbers.Add(i);
        GetComponent<Scroll>().setAdapter(new TestAdapter { list = numbers });
    }
}
