/*
 * Saves a selected hero and an unlocked list to a temporary prefs file named by PLAYERPREFS, then
 * reloads them after a reset, checking both the file's ListCharacter line and the restored fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void SelectedHeroAndUnlockedListComeBackFromThePrefsFile()
    {
        string file = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("PLAYERPREFS", file);
        Driver.Reset(typeof(Modules).Assembly, 1);
        Modules.idHeroSelect = 2;
        Modules.listHeroUnlock = new List<int> { 0, 2 };
        Modules.SaveCharacter();

        // The reset between save and load means the asserts below check what came back from the
        // file, not the values just assigned.
        Driver.Reset(typeof(Modules).Assembly, 1);
        Modules.LoadCharacter();

        Assert.Contains("ListCharacter=0;2", File.ReadAllText(file));
        Assert.Equal(2, Modules.idHeroSelect);
        Assert.Equal(new List<int> { 0, 2 }, Modules.listHeroUnlock);
    }
}
