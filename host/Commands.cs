// The typed commands of the start: they feed the engine's input, run frames and print the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs each typed line against Simulation. Every command that presses, releases, clicks or sends a
/// key then runs at least one frame, so the game reacts before the next line is read. "mouse" only
/// moves the pointer and runs no frame.
/// </summary>
public static class Commands
{
    /// <summary>
    /// The "help" command returns this text as it stands, so a new case in Execute's switch needs a
    /// line here too.
    /// </summary>
    const string Help =
        "click NAME   press the button or flip the toggle named NAME (a path such as \"Upgrade 2/Buy Button\" picks among equal names)\n" +
        "key NAME     press a key for one frame (Escape, E, ...)\n" +
        "mouse X Y    move the pointer to screen pixels X Y (the screen is 800 x 480)\n" +
        "down, up     press or release the mouse button\n" +
        "tap X Y      move the pointer there, press and release\n" +
        "wait SECONDS run the game for that many game seconds\n" +
        "show         print the scene, its texts, partly filled images, toggles and buttons\n" +
        "help         print this list\n" +
        "quit         leave";

    /// <summary>Runs one command line and returns what it prints (empty when it prints nothing).</summary>
    public static string Execute(string line)
    {
        // A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps, so "
        // key   E " gives ["key", "E"].
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        // The arguments keep their inner spaces: "click Upgrade 2/Buy Button" leaves "Upgrade
        // 2/Buy Button". The line is trimmed first so that the cut starts right after the first
        // word.
        string rest = line.Trim().Substring(words[0].Length).Trim();
        // Only the command word is lowercased. Arguments such as object names keep their case.
        switch (words[0].ToLowerInvariant())
        {
            case "click": return Click(rest);
            case "key":
                KeyCode key;
                // The key name is matched without regard to case, so "escape" finds
                // KeyCode.Escape.
                if (!Enum.TryParse(rest, true, out key)) return "Unknown key: " + rest;
                Simulation.PressKey(key);
                // The key is pressed and then a single frame runs, so the game sees it held for
                // exactly that frame.
                Simulation.Frame();
                return "";
            case "mouse":
                Vector3 point;
                if (!Point(words, out point)) return "Usage: mouse X Y";
                // No frame runs here. The new position takes effect with the next command that
                // runs a frame.
                Simulation.SetMouse(point);
                return "";
            case "down":
                Simulation.MouseDown();
                Simulation.Frame();
                return "";
            case "up":
                Simulation.MouseUp();
                Simulation.Frame();
                return "";
            case "tap":
                Vector3 tap;
                if (!Point(words, out tap)) return "Usage: tap X Y";
                Simulation.SetMouse(tap);
                // The press and the release each get their own frame, so anything that checks for
                // a button-down and then a button-up sees them in separate frames.
                Simulation.MouseDown();
                Simulation.Frame();
                Simulation.MouseUp();
                Simulation.Frame();
                return "";
            case "wait":
                float seconds;
                // Invariant culture means "0.5" parses the same on any machine locale. Negative
                // values are rejected, while 0 is accepted.
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                    return "Usage: wait SECONDS";
                Simulation.Run(seconds);
                return "";
            case "show": return Show();
            case "help": return Help;
            case "quit":
                Application.Quit();
                return "";
            default: return "Unknown command: " + words[0] + " (type help)";
        }
    }

    /// <summary>The scene's name and what the screen holds.</summary>
    public static string Show()
    {
        // The text starts with the scene name. Every further entry goes on its own line.
        var text = new StringBuilder("Scene: " + Application.loadedLevelName);
        var buttons = new List<string>();
        foreach (GameObject go in Active())
        {
            foreach (Text t in go.GetComponents<Text>())
                if (t.enabled && !string.IsNullOrEmpty(t.text)) text.Append("\nText " + go.name + ": " + t.text);
            foreach (Image image in go.GetComponents<Image>())
                if (image.enabled && image.fillAmount < 1)
                    text.Append("\nImage " + go.name + ": " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null) text.Append("\nToggle " + go.name + ": " + (toggle.isOn ? "on" : "off"));
            Button button = go.GetComponent<Button>();
            // Buttons that are not interactable are left out. The rest are collected and printed
            // last, together on one line.
            if (button != null && button.interactable) buttons.Add(go.name);
        }
        if (buttons.Count > 0) text.Append("\nButtons: " + string.Join(", ", buttons));
        return text.ToString();
    }

    /// <summary>Presses the active Button named by the path, and flips its Toggle (an object may have both,
    /// as a click reaches every handler of the object), then runs one frame.</summary>
    static string Click(string path)
    {
        if (path.Length == 0) return "Usage: click NAME";
        // "Upgrade 2/Buy Button" becomes ["Upgrade 2", "Buy Button"]. Matches trims each part, so
        // spaces around the slash are allowed.
        string[] names = path.Split('/');
        // The first match in Active's order wins. When names repeat, adding parent names to the
        // path tells the objects apart.
        GameObject target = Active().FirstOrDefault(go =>
            (go.GetComponent<Button>() != null || go.GetComponent<Toggle>() != null) && Matches(go, names));
        if (target == null) return "No active button or toggle named " + path;
        Button button = target.GetComponent<Button>();
        Toggle toggle = target.GetComponent<Toggle>();
        // If either component on the object is not interactable, the whole click is refused.
        if ((button != null && !button.interactable) || (toggle != null && !toggle.interactable))
            return path + " cannot be clicked now";
        // The button's listeners are invoked directly rather than through a pointer event. Setting
        // isOn raises the Toggle's onValueChanged, as Unity's setter does when the value changes.
        Simulation.Press(() =>
        {
            // The button runs before the toggle flips, so its handler still sees the old isOn.
            if (button != null) button.onClick.Invoke();
            if (toggle != null) toggle.isOn = !toggle.isOn;
        });
        Simulation.Frame();
        return "";
    }

    /// <summary>True when the object's name and its ancestors' names end with the given names.</summary>
    static bool Matches(GameObject go, string[] names)
    {
        Transform t = go.transform;
        // Walks from the object upward, comparing the last name with the object, the one before it
        // with the parent, and so on. Ancestors above the path are not checked. Running out of
        // parents gives false.
        for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
            if (t == null || t.name != names[i].Trim()) return false;
        return true;
    }

    /// <summary>The active objects on screen: those under a disabled Canvas are hidden.</summary>
    static IEnumerable<GameObject> Active()
    {
        // FindObjectsOfType returns only active objects. Shown then also drops those under a
        // disabled Canvas.
        return UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject).Where(Shown);
    }

    /// <summary>
    /// Checks the object and every ancestor. An object with no Canvas above it counts as shown.
    /// </summary>
    static bool Shown(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled) return false;
        }
        return true;
    }

    static bool Point(string[] words, out Vector3 point)
    {
        float x = 0, y = 0;
        // Exactly two numbers are needed: "tap 10 20" passes, while "tap 10" or "tap 1 2 3" fail.
        // The point is still set from whatever was parsed, with z always 0.
        bool ok = words.Length == 3
            && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
        point = new Vector3(x, y, 0);
        return ok;
    }
}
