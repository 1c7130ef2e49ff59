// The host's part: registers the scenes, runs frames and reads typed commands (taps by scene path).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const string Help = "commands: tap PATH | hold PATH | wait SECONDS | load SCENE | screen | pause | resume | quit";

    public static void Start(string scene)
    {
        Engine.RegisterScene("Menu", MenuScene.Build);
        Engine.RegisterScene("Game", GameScene.Build);
        Engine.RegisterScene("Tools", ToolsScene.Build);
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>
    /// Runs one typed command; false once the player quits.
    /// </summary>
    public static bool Run(string line)
    {
        // At most two parts, so a path or scene name keeps its spaces.
        string[] parts = line.Trim().Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        switch (parts[0])
        {
            // Blank lines and a lone "#" word are skipped; "#text" with no space falls through to
            // the help line.
            case "": case "#": break;
            case "tap": Tap(arg, 0); break;
            case "hold": Tap(arg, 0.6f); break;
            // The invariant culture reads "0.5" the same on any locale; a bad number throws out of
            // Run.
            case "wait": Engine.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "load": SceneManager.LoadScene(arg); break;
            case "screen": Console.Write(Screen()); break;
            case "pause": Engine.Pause(true); break;
            case "resume": Engine.Pause(false); break;
            case "quit": return false;
            default: Console.WriteLine(Help); break;
        }
        // Every command but quit advances one frame, unknown ones included.
        Engine.Step();
        return true;
    }

    /// <summary>
    /// Finds an active object by its path from a root, e.g. "Canvas/Tools/Hint"; "Name[2]" is the
    /// third of the siblings called Name.
    /// </summary>
    public static GameObject Find(string path)
    {
        List<Transform> candidates = new List<Transform>();
        foreach (GameObject go in Engine.SceneObjects())
        {
            if (go.transform.parent == null) candidates.Add(go.transform);
        }
        Transform found = null;
        foreach (string part in path.Split('/'))
        {
            string name = part;
            int index = 0;
            int open = part.LastIndexOf('[');
            // open > 0 keeps a part that starts with "[" as a plain name.
            if (open > 0 && part.EndsWith("]"))
            {
                name = part.Substring(0, open);
                index = int.Parse(part.Substring(open + 1, part.Length - open - 2));
            }
            found = null;
            foreach (Transform t in candidates)
            {
                // index counts down only on matching names, so "Cell[2]" takes the third Cell; too
                // large an index finds nothing.
                if (t.name == name && index-- == 0)
                {
                    found = t;
                    break;
                }
            }
            if (found == null) return null;
            candidates = new List<Transform>();
            // Only the first match is searched further, so a later sibling of the same name needs
            // its index.
            for (int i = 0; i < found.childCount; i++) candidates.Add(found.GetChild(i));
        }
        return found == null ? null : found.gameObject;
    }

    /// <summary>
    /// A tap: the Button's onClick while interactable, else pointer down and up; held for the
    /// given seconds.
    /// </summary>
    public static void Tap(string path, float hold)
    {
        GameObject go = Find(path);
        if (go == null || !go.activeInHierarchy)
        {
            Debug.Log("nothing to tap at " + path);
            return;
        }
        try
        {
            Button button = go.GetComponent<Button>();
            if (button != null)
            {
                // A Button that is not interactable gets no pointer events either; the tap ends
                // here.
                if (button.interactable) button.onClick.Invoke();
                else Debug.Log(path + " is not interactable");
                return;
            }
            foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(new PointerEventData());
            // Even a plain tap spans one frame between down and up.
            if (hold > 0) Engine.Wait(hold);
            else Engine.Step();
            foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(new PointerEventData());
        }
        catch (Exception e)
        {
            // A throwing handler is logged, and Run still steps the frame.
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// What a player sees: every active text by its path, then the open popups.
    /// </summary>
    public static string Screen()
    {
        var s = new StringBuilder();
        foreach (GameObject go in Engine.SceneObjects())
        {
            if (go.transform.parent == null) Texts(go.transform, go.name, s);
        }
        if (PopupController.instance != null)
        {
            Transform holder = PopupController.instance.holder;
            for (int i = 0; i < holder.childCount; i++)
            {
                if (holder.GetChild(i).gameObject.activeInHierarchy) s.AppendLine("popup: " + holder.GetChild(i).name);
            }
        }
        return s.ToString();
    }

    static void Texts(Transform t, string path, StringBuilder s)
    {
        if (!t.gameObject.activeInHierarchy) return;
        // A list row is masked by its page, as in the scene, once its middle lies outside it.
        ScrollItem row = t.GetComponent<ScrollItem>();
        // The page is the row's grandparent: the item, then the Scroll's Container, then the page.
        RectTransform page = row != null ? (RectTransform)t.parent.parent : null;
        // For example, a 560-high page at scale 1 hides rows whose middle is more than 280 from
        // its centre.
        if (page != null && Mathf.Abs(row.holder.position.y - page.position.y) > page.sizeDelta.y * page.lossyScale.y / 2) return;
        Text text = t.GetComponent<Text>();
        // Newlines become " | " so that each text stays on one line.
        if (text != null && text.text.Trim() != string.Empty) s.AppendLine(path + ": " + text.text.Replace("\n", " | "));
        var seen = new Dictionary<string, int>();
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            int same = 0;
            for (int j = 0; j < t.childCount; j++)
            {
                if (t.GetChild(j).name == child.name) same++;
            }
            int index;
            seen.TryGetValue(child.name, out index);
            seen[child.name] = index + 1;
            // The [n] suffix is added only when a name repeats, in the form Find reads back.
            Texts(child, path + "/" + child.name + (same > 1 ? "[" + index + "]" : string.Empty), s);
        }
    }
}
