/*
 * Boots the game through the shared GameTest helpers and checks three things: the manager
 * container exists only once, scene changes pass through the loading screen using a PlayerPrefs
 * key, and the title menu sends each button to its scene. The tests drive frames and clicks by
 * hand and end by asserting that the engine logged no exceptions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void J01_BootMakesTheManagerContainerOnce()
    {
        StartGame(SceneName.LoadScene);
        RunUntil(SceneName.Title);
        var container = ManagerContainer.Instance;
        Assert.NotNull(container);
        Assert.Equal(SaveKeyUtility.Version, SaveDataManager.Instance.Load(SaveKeyUtility.VersionKey, ""));
        Assert.False(DLCManager.Instance.IsDLCUnlocked(1));

        // Starting the container again does nothing; a second copy removes its ManagerContainer.
        SpawnManagerContainer.LoadManagerContainer();
        // A second copy of the container prefab is made on purpose; the two frames let it start up
        // before the singleton count is checked.
        var copy = (GameObject)Object.Instantiate(Resources.Load("Prefabs/ManagerContainer (DontDestroy)"));
        Engine.Frames(2);
        Assert.Single(Object.FindObjectsOfType<ManagerContainer>());
        Assert.Same(container, ManagerContainer.Instance);
        Assert.Null(copy.GetComponent<ManagerContainer>());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J03_SceneChangeGoesThroughTheLoadingScreen()
    {
        StartGame(SceneName.Title);
        SceneChanger.Load(SceneName.CharacterEdit);
        // The target is stored under the LoadScene key at once, before any frame runs, and one
        // frame later the loading screen reports it is loading.
        Assert.Equal(SceneName.CharacterEdit, PlayerPrefs.GetString(SaveKeyUtility.LoadScene));
        Engine.Frame();
        Assert.True(LoadSceneAcync.IsLoading());
        // Refused while the loading screen is up; the screen then takes the key.
        SceneChanger.Load(SceneName.City);
        Assert.Equal(SceneName.CharacterEdit, PlayerPrefs.GetString(SaveKeyUtility.LoadScene));
        Engine.Frame();
        // The empty key shows the loading screen has consumed the CharacterEdit request, and the
        // refused City request left nothing behind.
        Assert.Equal("", PlayerPrefs.GetString(SaveKeyUtility.LoadScene));
        RunUntil(SceneName.CharacterEdit);
        Assert.False(LoadSceneAcync.IsLoading());

        // With no target handed over, the loading screen falls back to the title.
        SceneManager.LoadScene(SceneName.LoadScene);
        RunUntil(SceneName.Title);

        Object.FindObjectOfType<SceneAndURLLoader>().LoadURL("https://example.invalid/");
        Assert.Equal("https://example.invalid/", Application.lastOpenedURL);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J04_TitleMenuChoosesTheNextScene()
    {
        StartGame(SceneName.Title);
        Engine.Frame();
        var title = TitleManager.Instance;
        // The boss button is read by its member name and stays hidden until ReachedSpace has been
        // saved.
        var boss = Build.Get<GameObject>(title, "bossButton");
        Assert.False(boss.activeSelf);
        Assert.Equal("version : " + Application.version, Object.FindObjectOfType<VersionText>().GetComponent<Text>().text);

        title.StartTitle();
        Assert.True(title.panel_Title.activeSelf);
        Click("Start");
        RunUntil(SceneName.CharacterEdit);

        // The character editor's OK saves the made character and goes on to the city.
        Click("Gender");
        Click("OK");
        RunUntil(SceneName.City);
        // The saved DoneCharaEdit flag is why a later Start from the title goes straight to the
        // city.
        Assert.True(SaveDataManager.Instance.Load(SaveKeyUtility.DoneCharaEdit, false));
        Assert.True(YouManager.Instance.IsFemale);
        Assert.Null(GameObject.Find("Gender"));
        Assert.Null(GameObject.Find("OK"));

        // Once space is reached the boss button shows and goes to the boss battle; start goes to the city.
        SaveDataManager.Instance.Save(SaveKeyUtility.ReachedSpace, true);
        SceneManager.LoadScene(SceneName.Title);
        // Two frames let the reloaded title run its setup before TitleManager.Instance and its
        // button are read.
        Engine.Frames(2);
        Assert.True(Build.Get<GameObject>(TitleManager.Instance, "bossButton").activeSelf);
        Click("bossButton");
        RunUntil(SceneName.CityFutureBossDeer);
        SceneManager.LoadScene(SceneName.Title);
        Engine.Frames(2);
        TitleManager.Instance.StartTitle();
        Click("Credits");
        RunUntil(SceneName.Credits);
        SceneManager.LoadScene(SceneName.Title);
        Engine.Frames(2);
        TitleManager.Instance.StartTitle();
        Click("Start");
        RunUntil(SceneName.City);
        // The default None would show that no zone was saved, so Other proves the city entry
        // stored its zone.
        Assert.Equal(ZoneType.Other, SaveDataManager.Instance.Load(SaveKeyUtility.CurrentZoneType, ZoneType.None));
    }
}
