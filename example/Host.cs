// The host's commands, one a line (see README): what Unity and the player's finger do.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Start()
    {
        // Unity loads the game's scripts before the first scene.
        System.Reflection.Assembly.Load("Game");
        // Engine.Start runs Awake and OnEnable at once, but Start waits for a frame. This Step
        // lets the first command see a scene whose Start methods have run.
        Engine.Start("StartScene");
        Engine.Step();
    }

    public static void Command(string line)
    {
        // Splits on spaces and drops empty pieces, so "scroll  List 0 -1" gives ["scroll", "List",
        // "0", "-1"]. Arguments are read by position.
        string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (p[0])
        {
            case "wait":
                // Steps whole frames, at least one, until the unscaled clock has moved that far.
                // With no target frame rate set, "wait 0.5" runs 30 frames of 1/60 s.
                Engine.Run(Number(p[1]));
                break;
            case "click":
                Button button = Find<Button>(p[1]);
                if (button == null)
                    Console.WriteLine("no active button " + p[1]);
                else
                    button.HostClick();
                // The frame is stepped even when no button was found, so each command advances
                // exactly one frame.
                Engine.Step();
                break;
            case "touch":
                Finger(p, TouchPhase.Began);
                break;
            case "drag":
                Finger(p, TouchPhase.Moved);
                break;
            case "release":
                // Ends the finger at its last position, or at the origin when none is held.
                // ClearTouch comes only after the stepped frame, so that frame still carries the
                // Ended touch.
                Input.SetTouch(Input.touchCount > 0 ? Input.GetTouch(0).position : Vector2.zero, TouchPhase.Ended);
                Engine.Step();
                Input.ClearTouch();
                break;
            case "scroll":
                ScrollRect scroll = Find<ScrollRect>(p[1]);
                if (scroll == null)
                    Console.WriteLine("no active scroll view " + p[1]);
                else
                    scroll.HostScroll(new Vector2(Number(p[2]), Number(p[3])));
                Engine.Step();
                break;
            case "key":
                // Enum.Parse is case-sensitive, so the name must match a KeyCode member exactly,
                // such as "Space". An unknown name throws ArgumentException.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), p[1]));
                Engine.Step();
                break;
            case "screen":
                // Prints without stepping, so it leaves the game unchanged.
                Console.Write(Screen());
                break;
            default:
                Console.WriteLine("unknown command " + p[0]);
                break;
        }
    }

    // The active component of type T whose object's path ends with the given path.
    public static T Find<T>(string path) where T : Component
    {
        // Both sides get a leading slash, so a suffix matches whole names only: "Play" matches
        // "Menu/Play" but not "Menu/Replay". When several objects match, the last one in
        // depth-first scene order wins, and null means none matched.
        return Engine.All<T>().LastOrDefault(c => ("/" + Engine.Path(c.transform)).EndsWith("/" + path));
    }

    // Active texts, images and buttons by path, and the scene's world objects with positions.
    public static string Screen()
    {
        var sb = new System.Text.StringBuilder();
        foreach (Text text in Engine.All<Text>())
            sb.AppendLine("text   " + Engine.Path(text.transform) + " = " + text.text);
        foreach (Image image in Engine.All<Image>())
            sb.AppendLine("image  " + Engine.Path(image.transform));
        foreach (Button button in Engine.All<Button>())
            sb.AppendLine("button " + Engine.Path(button.transform) + (button.interactable ? "" : " (locked)"));
        foreach (GameObject root in Engine.AllObjects())
        {
            // && binds tighter than ||, so a root is skipped when it is inactive, when it or any
            // child has a Canvas, or when it has no children and no component besides its
            // Transform.
            if (!root.activeInHierarchy || root.GetComponentInChildren<Canvas>(true) != null || root.transform.childCount == 0 && root.GetComponents<Component>().Length < 2)
                continue;
            Vector3 at = root.transform.position;
            // Only x and y are printed, with at most two decimals in invariant culture, so
            // (3.14159, 2) prints "(3.14, 2)".
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "object {0} at ({1:0.##}, {2:0.##})", root.name, at.x, at.y));
        }
        return sb.ToString();
    }

    static void Finger(string[] p, TouchPhase phase)
    {
        Input.SetTouch(new Vector2(Number(p[1]), Number(p[2])), phase);
        Engine.Step();
    }

    static float Number(string s)
    {
        // Invariant culture keeps "0.5" meaning one half even under a system locale that uses a
        // decimal comma.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
