using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scenes with the lines a player types.
static class Play
{
    // A first start of the game, with these saved values ("Key=value").
    public static void Start(params string[] prefs)
    {
        // A new file each time, so no saved values leak from another test.
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, prefs);
        PlayerPrefs.Open(file);
        // Game state is static and lives on between tests, as does the time scale, which a game
        // over leaves at 0.
        GameEngine.RestoreDefaults();
        Time.timeScale = 1;
        Host.Start(file);
    }

    public static string Run(params string[] lines)
    {
        // Only the last answer is kept; null when there are no lines.
        string last = null;
        foreach (string line in lines)
            last = Host.Run(line);
        return last;
    }

    // Main menu, Play, the first level, the tutorial's start button.
    public static void Level()
    {
        Run("tap 0 0", "tap -3.5 0", "wait 1", "tap 5 -3", "wait 2");
        Assert.Equal("FirstLevel", Application.loadedLevelName);
    }

    public static GameObject Find(string name)
    {
        // Throws when no object has the name.
        return Engine.Objects.First(o => o.name == name);
    }

    public static bool Shown(string name)
    {
        return Find(name).GetComponent<Renderer>().enabled;
    }

    public static ParametersProviderScript Parameters
    {
        get { return GameObject.FindGameObjectWithTag("ParametersProvider").GetComponent<ParametersProviderScript>(); }
    }

    // A live target with this tag coming in from the right; waits for one up to two minutes.
    public static T Target<T>(string tag, Func<T, bool> fits = null) where T : ObjectsMainScript
    {
        // 3600 frames at 30 a second is two minutes.
        for (int frame = 0; frame < 3600; frame++)
        {
            // x between 0 and 7 keeps the target on the right half of the screen and not yet past
            // the centre.
            T found = GameObject.FindGameObjectsWithTag(tag).Select(g => g.GetComponent<T>())
                .FirstOrDefault(t => t.IsEnabled() && !t.DeadFlag && t.transform.position.x > 0 && t.transform.position.x < 7 && (fits == null || fits(t)));
            if (found != null)
                return found;
            Host.Frames(1);
        }
        throw new Exception("no " + tag + " came: " + Host.Status() + " health " + GameEngine.GetHealth() + " time " + Time.timeScale + string.Join(",", GameObject.FindGameObjectsWithTag(tag).Where(g => g.GetComponent<T>().IsEnabled()).Select(g => g.transform.position.ToString())));
    }

    // Holds the button on the target, following it, until done or the seconds are up.
    public static bool ShootAt(GameObject target, Func<bool> done, float dy = 0, float seconds = 5)
    {
        // Aims again every 0.1 s to follow a moving target: five seconds is up to 50 holds.
        for (float t = 0; t < seconds && !done(); t += 0.1f)
            Hold(target.transform.position + new Vector3(0, dy, 0), 0.1f);
        return done();
    }

    public static string Hold(Vector3 p, float seconds)
    {
        // Invariant culture so decimals use a dot, as Host.Run parses them.
        return Host.Run(string.Format(CultureInfo.InvariantCulture, "hold {0} {1} {2}", p.x, p.y, seconds));
    }

    // The example as its own process in the folder, fed these lines.
    public static string RunExample(string folder, params string[] lines)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Host).Assembly.Location);
        start.WorkingDirectory = folder;
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        using (Process process = Process.Start(start))
        {
            foreach (string line in lines)
                process.StandardInput.WriteLine(line);
            // Closing input makes ReadLine give null, so Main ends.
            process.StandardInput.Close();
            // Output is read to the end before waiting, so a full output pipe cannot stall the
            // child.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }
}
