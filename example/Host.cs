// The host's part: runs frames and turns typed lines into keyboard, mouse and button input.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Host
{
    /// <summary>
    /// Receives every report and message the commands write; Program passes Console.Out.
    /// </summary>
    readonly TextWriter output;
    /// <summary>
    /// Set only by the quit command; Finished also turns true once the engine reports a quit
    /// request, and Program checks it before reading each line.
    /// </summary>
    bool quit;

    public Host(TextWriter output) { this.output = output; }

    public bool Finished => quit || Engine.QuitRequested;

    /// <summary>Loads the first scene, where the game starts in its Awake calls, and runs its first frame.</summary>
    public void Start()
    {
        SceneManager.LoadScene("PlanetMap");
        // EndOfFrame carries out the due scene load at once, so the scene's objects exist and have
        // had Awake before the first Frame runs their Start.
        Engine.EndOfFrame();
        Frames(1);
    }

    public void Frames(int count)
    {
        // Stops early once a quit is requested; a count of zero or less runs no frame.
        for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
    }

    public void Execute(string line)
    {
        // Runs of spaces give no empty words, so a blank line returns at once; a missing argument
        // throws IndexOutOfRangeException and a bad number FormatException, and nothing here
        // catches them.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return;
        switch (word[0])
        {
            case "wait": Frames(int.Parse(word[1])); break;
            case "press": Hold(word[1], 1); break;
            case "hold": Hold(word[1], int.Parse(word[2])); break;
            // Only moves the pointer, with z at 0; no frame runs until a later command runs one.
            case "mouse": Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0); break;
            // The rest of the line is the object name, so names with spaces work here, while click
            // and select take underscores because a second word follows the name.
            case "point": Point(string.Join(' ', word.Skip(1))); break;
            // For example, button 1 3 holds Mouse1, the second button, for three frames.
            case "button": Hold("Mouse" + word[1], int.Parse(word[2])); break;
            case "scroll":
                // The wheel delta lasts exactly one frame and is then cleared, so scroll 2 gives
                // one frame with delta (0, 2).
                Input.mouseScrollDelta = new Vector2(0, float.Parse(word[1]));
                Frames(1);
                Input.mouseScrollDelta = Vector2.zero;
                break;
            case "click": Click(word[1], word[2]); break;
            case "select": Select(word[1], int.Parse(word[2])); break;
            case "show":
                if (word.Length > 1) ShowObject(string.Join(' ', word.Skip(1))); else ShowScene();
                break;
            case "quit": quit = true; break;
            default: output.WriteLine("Unknown command: " + line); break;
        }
    }

    /// <summary>Holds one key or several joined by '+'; Mouse0 and Mouse1 are the mouse buttons.</summary>
    void Hold(string keys, int frames)
    {
        // All keys go down before the frames and come up after them, so press LeftShift+W holds
        // both for the same single frame.
        foreach (string key in keys.Split('+')) Set(key, true);
        Frames(frames);
        foreach (string key in keys.Split('+')) Set(key, false);
    }

    static void Set(string key, bool held)
    {
        // Mouse1 gives button 1 from the text after the five letters; any other name must be a
        // KeyCode name, and Enum.Parse throws on an unknown one.
        if (key.StartsWith("Mouse")) Input.SetMouseButton(int.Parse(key.Substring(5)), held);
        else Input.SetKey(Enum.Parse<KeyCode>(key), held);
    }

    void Point(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null) { output.WriteLine("No active object " + name); return; }
        Vector3 screen = Camera.main.WorldToScreenPoint(target.transform.position);
        Input.mousePosition = new Vector3(screen.x, screen.y, 0);
    }

    /// <summary>A UI button press: the public method of a component on the named object, then a frame.</summary>
    void Click(string name, string method)
    {
        // Save_Button finds Save Button.
        GameObject target = GameObject.Find(name.Replace('_', ' '));
        MethodInfo found = null;
        Component owner = null;
        // A missing object yields no components and so the No button message; otherwise the first
        // component in GetComponents order with a public, parameterless instance method of that
        // name is called.
        foreach (Component c in target == null ? new Component[0] : target.GetComponents<Component>())
            if ((found = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes)) != null) { owner = c; break; }
        if (found == null) { output.WriteLine("No button " + method + " on " + name); return; }
        // Exceptions from the handler are unwrapped and logged, and the frame after it still runs.
        try { found.Invoke(owner, null); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        Frames(1);
    }

    void Select(string name, int index)
    {
        GameObject target = GameObject.Find(name.Replace('_', ' '));
        TMP_Dropdown dropdown = target == null ? null : target.GetComponent<TMP_Dropdown>();
        if (dropdown == null) { output.WriteLine("No dropdown " + name); return; }
        // No frame runs here, unlike Click.
        dropdown.value = index;
    }

    /// <summary>
    /// Keeps only components whose class lives in Master's assembly, which leaves out engine parts
    /// such as Transform, renderers and colliders.
    /// </summary>
    static bool IsGame(Component c) => c.GetType().Assembly == typeof(Master).Assembly;

    void ShowScene()
    {
        int tilesShown = 0, tilesHidden = 0, cover = 0;
        foreach (GameObject go in Engine.SceneObjects.Where(g => g.activeInHierarchy))
        {
            // Objects with no game component are skipped in this first pass.
            Component[] game = go.GetComponents<Component>().Where(IsGame).ToArray();
            if (game.Length == 0) continue;
            Renderer renderer = go.GetComponent<Renderer>();
            // Tiles and cover are only counted; a tile counts as shown when it has a Renderer that
            // is enabled.
            if (go.GetComponent<TileScripting>() != null)
            {
                if (renderer != null && renderer.enabled) tilesShown++; else tilesHidden++;
                continue;
            }
            if (go.GetComponent<Cover>() != null)
            {
                cover++;
                continue;
            }
            // Empty for objects without a Renderer; otherwise the renderer's state and its
            // material colour.
            string drawn = renderer == null ? "" : (renderer.enabled ? " renderer on " : " renderer off ") + renderer.material.color;
            output.WriteLine($"{go.name} at {go.transform.position}{drawn} [{string.Join(", ", game.Select(c => c.GetType().Name))}]");
        }
        output.WriteLine($"tiles: {tilesShown} shown, {tilesHidden} hidden; cover: {cover}");
        // A second pass lists every active, enabled text, whether or not its object has a game
        // component; the path shows only the root and the object itself, and a text with alpha 0
        // is marked hidden.
        foreach (GameObject go in Engine.SceneObjects.Where(g => g.activeInHierarchy))
        {
            TextMeshProUGUI text = go.GetComponent<TextMeshProUGUI>();
            string path = go.transform.parent == null ? go.name : go.transform.root.name + "/" + go.name;
            if (text != null && text.enabled) output.WriteLine($"text {path}: {text.text}{(text.alpha == 0 ? " (hidden)" : "")}");
        }
    }

    void ShowObject(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) { output.WriteLine("No active object " + name); return; }
        output.WriteLine($"{go.name} at {go.transform.position}");
        foreach (Component c in go.GetComponents<Component>().Where(IsGame))
        {
            output.WriteLine("  " + c.GetType().Name);
            // Only public instance fields are listed; collections print as their item count and
            // null values as null.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = f.GetValue(c);
                string shown = value is ICollection items ? $"{items.Count} items" : value?.ToString() ?? "null";
                output.WriteLine($"    {f.Name} = {shown}");
            }
        }
    }
}
