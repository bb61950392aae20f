using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// Starts the game as a new user would, with a prefs file of its own, and runs host commands
// while catching what the game prints.
public abstract class Play : IDisposable
{
    readonly StringWriter printed = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected readonly string prefs = Path.GetTempFileName();

    protected Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        Console.SetOut(printed);
    }

    protected void Start(string savedPrefs = "")
    {
        File.WriteAllText(prefs, savedPrefs);
        Program.Start(1);
    }

    // Runs the command lines and returns what was printed since the last call
    protected string Do(params string[] lines)
    {
        foreach (string line in lines)
            Program.Run(line);
        string text = printed.ToString();
        printed.GetStringBuilder().Clear();
        return text;
    }

    // The level's button on the list's last page, where the list opens
    protected string StartLevel(int level = 1, double wait = 8) =>
        Do("click GameManager ButPlayClick", "click ListLevel/" + (level - 1) % 9 + " ButLevelClick", "wait " + wait);

    protected static string Text(string path) => Find(path).GetComponent<Text>().text;

    protected static GameObject Find(string path) => Program.Find(path);

    protected static Vector3 Position(string path) => Find(path).transform.position;

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }
}
