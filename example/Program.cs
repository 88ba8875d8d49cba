// The start: plays the host's part on the engine stand-in. It loads scene 0, then reads commands
// from standard input, one a line, and steps frames of 0.1 s. See README.md for the commands.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Seconds per stepped frame. Engine.Step multiplies this by Time.timeScale, so at a scale of 0
    /// frames still run, but with a deltaTime of 0.
    /// </summary>
    const float Frame = 0.1f;

    public static void Main()
    {
        // This must run before LoadScene, because it fills Engine.Scenes and sets BuildScenes,
        // whose entry 0 is "Main Menu".
        Scenes.Register();
        Engine.LoadScene(Engine.BuildScenes[0]);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Run(line.Trim());
        if (Engine.QuitRequested) Console.WriteLine("--- the program quits ---");
    }

    static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        Console.WriteLine("> " + line);
        GameObject go = null;
        // Commands that name an object look it up first; a missing or unknown name prints a
        // message and steps no frame.
        if (Array.IndexOf(new[] { "click", "press", "move", "send", "show" }, w[0]) >= 0)
        {
            go = w.Length > 1 ? Find(w[1]) : null;
            if (go == null)
            {
                Console.WriteLine("no object named " + (w.Length > 1 ? w[1] : ""));
                return;
            }
        }
        switch (w[0])
        {
            // A click takes two frames: the button goes down in the first, so the engine sends
            // OnMouseDown, and comes up in the second.
            case "click": Point(go); Press(true); Press(false); break;
            case "press": Point(go); Press(true); break;
            case "release": Press(false); break;
            case "drag":
                // Shifts the pointer by DX along x only. While the button is still held, the
                // stepped frame sends OnMouseDrag to the collider that was pressed earlier.
                Input.mousePosition = Input.mousePosition + new Vector3(Number(w[1]), 0, 0);
                Engine.Step(Frame);
                break;
            case "key":
                KeyCode key = Enum.Parse<KeyCode>(w[1], true);
                Input.SetKey(key, true);
                Engine.Step(Frame);
                // The key is released only after the step, so it is held for exactly one frame.
                Input.SetKey(key, false);
                break;
            case "frames":
                for (int i = int.Parse(w[1]); i > 0 && !Engine.QuitRequested; i--) Engine.Step(Frame);
                break;
            case "move":
                go.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                Engine.Step(Frame);
                break;
            case "send":
                // A fourth word becomes the object of that name when Find finds one, otherwise the
                // word itself as a string; with no fourth word the argument is null. For example,
                // "5" is passed as the string "5".
                object arg = w.Length > 3 ? (object)Find(w[3]) ?? w[3] : null;
                go.SendMessage(w[2], arg);
                Engine.Step(Frame);
                break;
            case "show": Show(go); break;
            case "prefs":
                foreach (var pref in PlayerPrefs.values) Console.WriteLine("  " + pref.Key + " = " + pref.Value);
                break;
            default:
                Console.WriteLine("commands: click NAME, press NAME, release, drag DX, key NAME, frames N, move NAME X Y Z, send NAME METHOD [ARG], show NAME, prefs");
                break;
        }
    }

    /// <summary>
    /// Parsed with the invariant culture, so "1.5" reads the same under any locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>An object by name, active ones first.</summary>
    public static GameObject Find(string name)
    {
        // Remembers the first inactive match in Engine.objects order. The first active match is
        // returned at once, and null means no object has that name.
        GameObject inactive = null;
        foreach (GameObject go in Engine.objects)
            if (go.name == name)
            {
                if (go.activeInHierarchy) return go;
                inactive = inactive ?? go;
            }
        return inactive;
    }

    /// <summary>Puts the pointer over the object, as seen by the first camera whose ray passes through it.</summary>
    public static void Point(GameObject target)
    {
        Collider col = target.GetComponent<Collider>();
        foreach (GameObject o in Engine.objects.ToArray())
        {
            Camera cam = o.activeInHierarchy ? o.GetComponent<Camera>() : null;
            if (cam == null || !cam.enabled) continue;
            // With these cameras the screen point is the target's position minus the camera's. For
            // example, PauseButton at (992,4,0) under the HUD camera at (1000,0,-10) gives
            // (-8,4,10).
            Vector3 screen = cam.WorldToScreenPoint(target.transform.position);
            // If the target has no collider, the first enabled camera on an active object wins
            // outright. Otherwise the target's collider must be among all the boxes the ray
            // passes, even ones behind others.
            if (col == null || Array.Exists(Physics.RaycastAll(cam.ScreenPointToRay(screen)), h => h.collider == col))
            {
                Input.mousePosition = screen;
                return;
            }
        }
        // The pointer stays where it was, so a following press lands there.
        Console.WriteLine(target.name + " is under no camera's pointer");
    }

    public static void Press(bool down)
    {
        Input.SetMouseButton(0, down);
        Engine.Step(Frame);
    }

    static void Show(GameObject go)
    {
        TextMesh text = go.GetComponent<TextMesh>();
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        WheelCollider wheel = go.GetComponent<WheelCollider>();
        // Torque, text and sprite details are printed only when the object has that component, and
        // for sprites only when one is set.
        Console.WriteLine("  " + go.name + ": active " + go.activeInHierarchy + ", position " + go.transform.position
            + ", rotation " + go.transform.eulerAngles + ", scale " + go.transform.localScale
            + (wheel != null ? ", motor torque " + wheel.motorTorque + ", brake torque " + wheel.brakeTorque : "")
            + (text != null ? ", text \"" + text.text + "\"" : "")
            + (sprite != null && sprite.sprite != null ? ", sprite " + sprite.sprite.name : ""));
    }
}
