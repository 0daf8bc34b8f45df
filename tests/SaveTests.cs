/*
 * Checks that values written through the save manager come back after an engine reset, and that
 * deleting a key or the whole file makes loads fall back to the caller's default. Each test gets
 * its manager by creating the singleton, then initializing it, then reading Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    static SaveDataManager NewSaveDataManager()
    {
        // The singleton has to be created before Instance is initialized or returned.
        SaveDataManager.CreateSaveDataManager();
        SaveDataManager.Instance.Initialize();
        return SaveDataManager.Instance;
    }

    [Fact]
    public void J02_SavedValuesSurviveARestart()
    {
        var save = NewSaveDataManager();
        save.Save("int", 7);
        save.Save("vector", new Vector3(1, 2, 3));
        save.Save("zone", ZoneType.Other);
        save.Save("list", new List<string> { "a", "b" });
        save.Save("dict", new Dictionary<EnemyType, int> { { (EnemyType)1, 4 } });
        save.Save(SaveKeyUtility.SettingsKey, new Settings { Volume = 0.3f });

        // The program starts again over the same save file.
        Engine.Reset();
        // A new manager is built after the reset, so each Load below reads what the first one
        // stored.
        save = NewSaveDataManager();
        Assert.Equal(7, save.Load("int", 0));
        Assert.Equal(new Vector3(1, 2, 3), save.Load("vector", Vector3.zero));
        Assert.Equal(ZoneType.Other, save.Load("zone", ZoneType.None));
        Assert.Equal(new[] { "a", "b" }, save.Load("list", new List<string>()));
        Assert.Equal(4, save.Load("dict", new Dictionary<EnemyType, int>())[(EnemyType)1]);
        Assert.Equal(0.3f, save.Load(SaveKeyUtility.SettingsKey, new Settings()).Volume);
        // A key that was never saved yields the default that was passed in, here -1.
        Assert.Equal(-1, save.Load("missing", -1));
    }

    [Fact]
    public void DeletingAKeyOrTheFileLeavesDefaults()
    {
        var save = NewSaveDataManager();
        save.Save("a", 1);
        save.Save("b", 2);
        save.DeleteKey("a");
        Assert.False(save.KeyExists("a"));
        Assert.True(save.KeyExists("b"));
        save.DeleteFile();
        // After DeleteFile, "b" no longer holds 2, so Load returns the default 0.
        Assert.Equal(0, save.Load("b", 0));
    }
}
