// Jobs 21-24: the Tools scene and the widgets.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolsTests
{
    [Fact]
    public void BoardGeneratorLogsAnEvilPuzzleAndItsTime()
    {
        // Fresh loads Tools, runs its first frames and captures the log, so the generator output
        // is expected to be there already.
        Play.Fresh("Tools");
        string[] lines = Play.Log.Split('\n');
        int started = System.Array.IndexOf(lines, "Thread started.");
        string grid = string.Concat(lines.Skip(started - 10).Take(9));
        Assert.Matches("^[1-9.]{81}$", grid);
        // 50 to 58 dots leave 23 to 31 givens.
        Assert.InRange(grid.Count(ch => ch == '.'), 50, 58);
        // InvariantCulture keeps '.' as the decimal point whatever the machine's locale is.
        float before = float.Parse(lines[started - 11], System.Globalization.CultureInfo.InvariantCulture);
        Assert.True(float.Parse(lines[started + 1], System.Globalization.CultureInfo.InvariantCulture) > before);
    }

    [Fact]
    public void ConverterLogsEachLineOfTheArabicFile()
    {
        Play.Fresh("Tools");
        int lines = Host.Find("Canvas/Converter").GetComponent<Converter>().asset.text.Split('\n').Length;
        // The wait grows by 10/60 s for each asset line, on top of 6 s; 120 lines give 26 s.
        Play.Do("wait " + (5 + lines * 10 / 60f + 1));
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Play.Log, "Mistakes=الأخطاء\nPuzzle=لغز\n").Count);
    }

    [Fact]
    public void ScrollTestListShowsItsNumbers()
    {
        Play.Fresh("Tools");
        Assert.Equal("1", Play.Text("Canvas/TestList/Container/item-1/Holder/TestRow(Clone)"));
        Assert.Equal("2", Play.Text("Canvas/TestList/Container/item-2/Holder/TestRow(Clone)"));
    }

    [Fact]
    public void WidgetsSlideToggleCaptureResizeAndGrow()
    {
        Play.Fresh("Tools");
        Transform slide = Host.Find("Canvas/Slide").transform;
        Play.Do("tap Canvas/SlideOut", "wait 0.5");
        // Precision 3 compares the positions rounded to three decimals.
        Assert.Equal(-375f, slide.localPosition.x, 3);
        Play.Do("tap Canvas/SlideIn", "wait 0.5");
        Assert.Equal(0f, slide.localPosition.x, 3);

        Play.Do("tap Canvas/Toggle");
        Assert.True(Play.Active("Canvas/Toggle/On"));
        Play.Do("tap Canvas/Toggle");
        Assert.True(Play.Active("Canvas/Toggle/Off"));

        Play.Do("tap Canvas/Snapshot");
        Assert.True(Play.Active("Canvas/Image"));
        Assert.Equal(1080, Host.Find("Canvas/Image").GetComponent<Image>().sprite.texture.width);
        RectTransform bottom = (RectTransform)Host.Find("Canvas/Corner/Bottom").transform;
        Assert.Equal(new Vector2(375, 667 - 302), bottom.sizeDelta);
        // Bottom is 667 - 302 = 365 high, and its centre sits at -302 - 182.5 = -484.5.
        Assert.Equal(new Vector2(-187.5f, -302 - (667 - 302) / 2f), bottom.anchoredPosition);
        Assert.Null(Host.Find("ScreenShot"));
        Assert.Contains("un muted", Play.Log);
        Assert.DoesNotContain("Could not resolve all Firebase dependencies", Play.Log);

        Play.Fresh();
        Play.OpenGame(Difficulty.EASY, 0);
        Transform table = Host.Find("Canvas/Table").transform;
        // The tap puts the table at the button and scales it to 60/375 = 0.16 at once. 5.5 s later
        // it is back at full scale and 375 by 667.
        Play.Do("tap Canvas/GameButton");
        Assert.Equal(Host.Find("Canvas/GameButton").transform.position, table.position);
        Assert.Equal(60f / 375, table.localScale.x, 3);
        Play.Do("wait 5.5");
        Assert.Equal(Vector3.one, table.localScale);
        Assert.Equal(new Vector2(375, 667), ((RectTransform)table).sizeDelta);
    }
}
