using System;
using System.IO;
using UnityEngine;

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

    // Runs the command lines and returns what they printed
    protected string Do(params string[] lines)
    {
        printed.GetStringBuilder().Clear();
        foreach (string line in lines)
            Program.Run(line);
        return printed.ToString();
    }

    protected string StartLevel(int level = 1) =>
        Do("click GameManager ButPlayClick", "click ListLevel/" + (level - 1) + " ButLevelClick", "wait 8");

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }
}
