// The host's part, which Unity does in the real game: it registers the scene builders, loads MainMenu, runs
// frames at 30 a second and turns typed lines into mouse and key input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Returned for an unknown command, a word that is not a number, or too few numbers; no frame
    /// runs then.
    /// </summary>
    const string Help = "commands: tap X Y | drag X1 Y1 X2 Y2 | hold X Y S | key Escape | wait S | look";
    // How many numbers each command takes.
    static readonly Dictionary<string, int> Numbers = new Dictionary<string, int> { { "tap", 2 }, { "drag", 4 }, { "hold", 3 }, { "wait", 1 } };

    /// <summary>
    /// Mouse and Seconds convert with the screen size and frame time set here, so these come first;
    /// scenes are registered before MainMenu is loaded.
    /// </summary>
    public static void Start(string prefsFile)
    {
        Engine.ScreenWidth = 800;
        Engine.ScreenHeight = 480;
        Engine.FrameTime = 1f / 30f;
        Engine.QuitRequested = false;
        Engine.MouseButton = false;
        PlayerPrefs.Open(prefsFile);
        Scenes.Register();
        Engine.LoadScene("MainMenu");
        Engine.Frame();
    }

    public static void Main(string[] args)
    {
        Start("playerprefs.txt");
        Console.WriteLine(Status());
        string line;
        // Stops when a frame has requested quit or standard input ends, as when piped lines run
        // out.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
    }

    // One typed line; answers with the loaded scene and the visible texts.
    public static string Run(string line)
    {
        // Repeated spaces give no empty words; a blank line only reports the status, without
        // running a frame.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return Status();
        // One slot per word after the command; "key" skips parsing, so its word need not be a
        // number, while for any other command a word such as the x in "tap 1 x" returns Help.
        float[] n = new float[w.Length - 1];
        for (int i = 1; i < w.Length && w[0] != "key"; i++)
            if (!float.TryParse(w[i], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out n[i - 1]))
                return Help;
        // Too few numbers, as "tap 3" (1 < 2), return Help; extra numbers are ignored, and "key"
        // and "look" have no entry.
        if (Numbers.ContainsKey(w[0]) && n.Length < Numbers[w[0]])
            return Help;
        switch (w[0])
        {
            case "tap":
                // Press and release fall on separate frames, so the game sees the button down and
                // then up.
                Mouse(n[0], n[1], true);
                Frames(1);
                Mouse(n[0], n[1], false);
                Frames(1);
                break;
            case "drag":
                // Six pressed frames step evenly from start to end, so "drag 2 0 -2 0" puts x at
                // 2, 1.2, 0.4, -0.4, -1.2 and -2, and the release comes on a seventh frame.
                for (int i = 0; i <= 5; i++)
                {
                    Mouse(n[0] + (n[2] - n[0]) * i / 5, n[1] + (n[3] - n[1]) * i / 5, true);
                    Frames(1);
                }
                Mouse(n[2], n[3], false);
                Frames(1);
                break;
            case "hold":
                Mouse(n[0], n[1], true);
                Seconds(n[2]);
                Mouse(n[0], n[1], false);
                Frames(1);
                break;
            case "key":
                // Escape is pressed whatever word follows; it is cleared after one frame, so it
                // counts as a single press.
                Engine.Keys.Add(KeyCode.Escape);
                Frames(1);
                Engine.Keys.Clear();
                break;
            case "wait":
                Seconds(n[0]);
                break;
            case "look":
                return Look();
            default:
                return Help;
        }
        return Engine.QuitRequested ? "quit" : Status();
    }

    public static void Seconds(float s)
    {
        // Rounds to whole frames: at 1/30 s, "wait 1.5" runs 45 frames and "wait 0.01" runs none.
        Frames((int)Math.Round(s / Engine.FrameTime));
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.QuitRequested; i++)
            Engine.Frame();
    }

    // The mouse at a world point of the current camera.
    public static void Mouse(float x, float y, bool pressed)
    {
        // Inverts an orthographic view: the point's offset from the camera centre, as a share of
        // the visible width or height, plus one half, scaled to pixels. With the camera at the
        // origin and size 5, the view is 10 high and about 16.67 wide, so (5, -3) lands at pixel
        // (640, 96).
        Camera cam = Camera.main;
        Vector3 c = cam == null ? new Vector3(0, 0, 0) : cam.transform.position;
        float height = cam == null ? 10 : 2 * cam.orthographicSize;
        float width = height * Engine.ScreenWidth / Engine.ScreenHeight;
        Engine.MousePosition = new Vector3(((x - c.x) / width + 0.5f) * Engine.ScreenWidth, ((y - c.y) / height + 0.5f) * Engine.ScreenHeight, 0);
        Engine.MouseButton = pressed;
    }

    public static string Status()
    {
        List<string> texts = new List<string>();
        foreach (GameObject go in Engine.Objects)
        {
            TextMesh t = go.GetComponent<TextMesh>();
            MeshRenderer r = go.GetComponent<MeshRenderer>();
            // A text counts only when it is non-empty, its MeshRenderer is enabled and it is
            // active in the hierarchy; texts keep the order of Engine.Objects.
            if (t != null && t.text != "" && r != null && r.enabled && go.activeInHierarchy)
                texts.Add(t.text);
        }
        return Application.loadedLevelName + ": " + string.Join(" | ", texts);
    }

    // Each active object with an enabled renderer: name, world position, scale x and its text.
    public static string Look()
    {
        List<string> lines = new List<string>();
        foreach (GameObject go in Engine.Objects)
        {
            Renderer r = go.GetComponent<Renderer>();
            if (r == null || !r.enabled || !go.activeInHierarchy)
                continue;
            TextMesh t = go.GetComponent<TextMesh>();
            lines.Add(go.name + " at " + go.transform.position + " scale " + go.transform.lossyScale.x.ToString("0.##", CultureInfo.InvariantCulture) + (t != null ? " \"" + t.text + "\"" : ""));
        }
        return string.Join("\n", lines) + "\n" + Status();
    }
}
