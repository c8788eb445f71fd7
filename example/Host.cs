using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part of a Unity player: the scene "Main" is a root object carrying Game. Commands
/// drive it: tap X, type TEXT, wait S, screen, quit.
/// </summary>
public static class Host
{
    static bool sceneAdded;

    public static void Start()
    {
        if (!sceneAdded)
        {
            UnityHost.AddScene("Main", () => new GameObject("Game").AddComponent<Game>());
            // The friend request list's row prefab carries the list object, which its name doesn't tell.
            UnityHost.prefabComponents["Social_FriendRequests_ListItem_Prefab"] = typeof(Social_FriendRequests_ListObject);
            sceneAdded = true;
        }
        UnityHost.LoadScene(0);
    }

    /// <summary>
    /// Runs one command and answers false on quit.
    /// </summary>
    public static bool Execute(string line, TextWriter output)
    {
        string[] parts = line.Trim().Split(new[] { ' ' }, 2);
        string argument = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        switch (parts[0])
        {
            case "tap":
                if (!Tap(argument)) output.WriteLine("nothing to tap: " + argument);
                break;
            case "type":
                if (UnityHost.Type(argument)) UnityHost.Step();
                else output.WriteLine("no keyboard is open");
                break;
            case "wait":
                UnityHost.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "screen":
                output.Write(Screen());
                break;
            case "quit":
                return false;
            case "":
                break;
            default:
                output.WriteLine("unknown command: " + parts[0]);
                break;
        }
        return true;
    }

    /// <summary>
    /// A touch on the active object named X, or on the button showing the text X; the frame runs.
    /// </summary>
    public static bool Tap(string name)
    {
        List<GameObject> objects = UnityHost.Objects.Where(o => o.activeInHierarchy).ToList();
        GameObject target = objects.LastOrDefault(o => o.name == name && UnityHost.HandlesTaps(o))
            ?? objects.LastOrDefault(o => o.name == name);
        if (target == null)
        {
            tk2dTextMesh text = VisibleTexts().LastOrDefault(t => t.text == name);
            target = text == null ? null : TapTarget(text.transform);
        }
        if (target == null) return false;
        UnityHost.Tap(target);
        UnityHost.Step();
        return true;
    }

    /// <summary>
    /// The current view, any dialog, any web view and every visible text; texts on buttons are in
    /// brackets.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        View view = ViewController.current;
        screen.AppendLine("view: " + (view == null ? "none" : view.viewIndex.ToString()));

        Dialog dialog = DialogController.current;
        List<tk2dTextMesh> texts = VisibleTexts();
        if (dialog != null)
        {
            screen.AppendLine("dialog:");
            foreach (tk2dTextMesh text in texts.Where(t => t.transform.IsChildOf(dialog.transform)))
                screen.AppendLine("  " + Show(text));
            foreach (Button button in dialog.GetComponentsInChildren<Button>().Where(b => !texts.Any(t => t.transform.IsChildOf(b.transform))))
                screen.AppendLine("  [" + button.name + "]");
        }
        foreach (UniWebView webView in UnityHost.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<UniWebView>()).Where(w => w != null && !string.IsNullOrEmpty(w.url)))
            screen.AppendLine("web view: " + webView.url + " [" + webView.name + "]");

        screen.AppendLine("texts:");
        foreach (tk2dTextMesh text in texts.Where(t => dialog == null || !t.transform.IsChildOf(dialog.transform)))
            screen.AppendLine("  " + Show(text));
        return screen.ToString();
    }

    static List<tk2dTextMesh> VisibleTexts()
    {
        return UnityHost.Objects.Where(o => o.activeInHierarchy)
            .Select(o => o.GetComponent<tk2dTextMesh>())
            .Where(t => t != null && t.color.a > 0.01f && !string.IsNullOrEmpty(t.text))
            .ToList();
    }

    static string Show(tk2dTextMesh text)
    {
        return TapTarget(text.transform) == null ? text.text : "[" + text.text + "]";
    }

    static GameObject TapTarget(Transform transform)
    {
        for (Transform t = transform; t != null; t = t.parent)
            if (UnityHost.HandlesTaps(t.gameObject)) return t.gameObject;
        return null;
    }
}
