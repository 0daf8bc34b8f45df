/*
 * Drives the title, the pause menu, the settings screen, the first-run language panel, the
 * controller prompts and the achievements screen through simulated frames, key and button presses
 * and clicks. It then checks the active scene, saved keys, Time.timeScale and which UI objects are
 * active. Most tests reach the title through OpenTitle, which clicks past the language panel, and
 * each test ends by asserting that Engine.Exceptions stayed empty. Setting rows are opened with
 * Jump on the first settings button and walked with the arrow keys. J10 fixes their order: camera
 * speed first, language fourth, then the three volumes, resolution, full screen and camera
 * distance.
 */
using System;
using System.Linq;
using I2.Loc;
using InControl;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenusTests : GameTest
{
    /// <summary>
    /// Name of the scene Unity reports as active, compared against SceneName constants and literal
    /// scene names such as "PV Scene".
    /// </summary>
    static string Active => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Advances one frame at a time until the condition holds, for at most 500 frames, then asserts
    /// it. A load that never finishes fails here instead of hanging the test.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++) Engine.Frame();
        Assert.True(done());
    }

    /// <summary>
    /// Repeats a single key press the given number of times; a count of zero or less presses
    /// nothing.
    /// </summary>
    static void Press(KeyCode key, int times)
    {
        for (int i = 0; i < times; i++) Press(key);
    }

    /// <summary>
    /// Same as the key overload, for a named input button such as "Jump" or "Menu".
    /// </summary>
    static void Press(string button, int times)
    {
        for (int i = 0; i < times; i++) Press(button);
    }

    /// <summary>The title, past the first-run language panel.</summary>
    static TitleManager OpenTitle()
    {
        // One frame after the start is when J11 also finds the language panel; its OK is clicked
        // to reach the title buttons.
        StartGame(SceneName.Title);
        Engine.Frame();
        Click("OK");
        return TitleManager.Instance;
    }

    /// <summary>
    /// Reads the named exposed parameter of the sound manager's audioMixer. AudioMixer.GetFloat
    /// returns false when no parameter has that name, and the assert then fails instead of yielding
    /// a default.
    /// </summary>
    static float Mixer(string name)
    {
        float v;
        Assert.True(Build.Get<AudioMixer>(SoundManager.Instance, "audioMixer").GetFloat(name, out v));
        return v;
    }

    [Fact]
    public void J05_EraseDataAllClearsEveryStoreAndReloadsTitle()
    {
        // The first title instance is kept so the wait below can tell when the title scene has
        // been loaded again.
        var title = OpenTitle();
        // One value goes into each store the erase must clear: a save key, a PlayerPrefs key and
        // an achievement flag.
        SaveDataManager.Instance.Save(SaveKeyUtility.ReachedSpace, true);
        PlayerPrefs.SetInt("Quality", 2);
        SteamAchievements.Unlock(ACHVType.Victim);
        Click("Delete Data");
        Click("Yes");
        // A new TitleManager together with LoadSceneAcync no longer loading shows the title was
        // reloaded, not merely left in place.
        RunUntil(() => TitleManager.Instance != title && !LoadSceneAcync.IsLoading());

        Assert.Equal(SceneName.Title, Active);
        Assert.False(SaveDataManager.Instance.KeyExists(SaveKeyUtility.ReachedSpace));
        Assert.False(SaveDataManager.Instance.KeyExists(SaveKeyUtility.VersionKey));
        Assert.False(SaveDataManager.Instance.KeyExists(SaveKeyUtility.AchievementFlag));
        Assert.False(PlayerPrefs.HasKey("Quality"));
        Assert.DoesNotContain(true, SteamAchievements.Instance.AchievementFlag);
        // Only the settings are written back; the next title is a first run again.
        Assert.True(SaveDataManager.Instance.KeyExists(SaveKeyUtility.SettingsKey));
        Assert.NotNull(GameObject.Find("Language Panel"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J06_IdleTitlePlaysTheVideoAndMenuGoesToTheCity()
    {
        OpenTitle();
        Engine.Seconds(30);
        Press(KeyCode.Space);
        // The idle time is counted again from the press, so 45 s later 15 s of the minute remain,
        // which the PV time text shows within 14.5 to 15.1.
        Engine.Seconds(45);
        // The key press at 30 s started the minute again.
        Assert.Equal(SceneName.Title, Active);
        Assert.InRange(float.Parse(GameObject.Find("PV Time Text").GetComponent<Text>().text), 14.5f, 15.1f);
        // The last 15 s of the idle minute run out, and the title loads the PV scene, whose
        // VideoPlayer must be playing.
        Engine.Seconds(15);
        RunUntil(() => Active == "PV Scene");
        Assert.True(UnityEngine.Object.FindObjectOfType<UnityEngine.Video.VideoPlayer>().isPlaying);
        Assert.Empty(Engine.Exceptions);

        // A zone other than Other is saved first, so the check after Menu shows that going to the
        // city wrote ZoneType.Other; the None default would reveal a missing key.
        SaveDataManager.Instance.Save(SaveKeyUtility.CurrentZoneType, ZoneType.Othello);
        Press("Menu");
        RunUntil(SceneName.City);
        Assert.Equal(ZoneType.Other, SaveDataManager.Instance.Load(SaveKeyUtility.CurrentZoneType, ZoneType.None));
    }

    [Fact]
    public void J07_MenuPausesSwitchesTabsAndResumes()
    {
        StartGame(SceneName.City);
        Engine.Seconds(2.5f);
        // Menu opens the pause menu on its Menu tab and sets the time scale to 0.
        Press("Menu");
        Assert.True(MenuManager.IsOpen);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("Menu Panel"));

        // The tabs wrap both ways; the controls tab names the prompt style and picks another.
        Press(KeyCode.RightArrow);
        Assert.Null(GameObject.Find("Menu Panel"));
        var dropdown = GameObject.Find("Controller DropDown").GetComponent<Dropdown>();
        Assert.Equal("KEYBOARD", dropdown.captionText.text);
        // The dropdown index is the CTRLType value, so setting it to CTRLType.PS4 and running a
        // frame changes the controller manager's type and the caption.
        dropdown.value = (int)CTRLType.PS4;
        Engine.Frame();
        Assert.Equal(CTRLType.PS4, ControllerManager.Instance.CurrentCTRL);
        Assert.Equal("PS4", dropdown.captionText.text);
        // From the controls tab, two steps left pass the Menu tab and reach About; one step right
        // returns to Menu.
        Press(KeyCode.LeftArrow, 2);
        Assert.NotNull(GameObject.Find("About Panel"));
        Press(KeyCode.RightArrow);
        Assert.NotNull(GameObject.Find("Menu Panel"));

        // Resume closes it a frame later and time runs again.
        Press("Jump");
        Assert.False(MenuManager.IsOpen);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Exceptions);

        // Quit is the last choice: up from the first (input rests 0.1 s after a resume).
        Engine.Seconds(0.2f);
        Press("Menu");
        Press(KeyCode.UpArrow);
        Press("Jump");
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void J08_NavigationWrapsAndOkChoosesTheSelectedButton()
    {
        OpenTitle();
        Click("Settings");
        var manager = SelectableButtonManager.Instance;
        // A button counts as highlighted when its "Selected" child is active.
        Func<int, bool> marked = i => manager.SelectableButtonList[i].transform.Find("Selected").gameObject.activeSelf;
        Assert.Equal(new[] { "Game Settings", "Reset", "Close" }, manager.SelectableButtonList.Select(b => b.name));
        Assert.True(marked(0));

        // Up from index 0 wraps to the last, 2, and moves the highlight off the first; Down from 2
        // wraps back to 0.
        Press(KeyCode.UpArrow);
        Assert.Equal(2, SelectableButtonManager.CurrentButtonIndex);
        Assert.True(marked(2));
        Assert.False(marked(0));
        Press(KeyCode.DownArrow);
        Assert.Equal(0, SelectableButtonManager.CurrentButtonIndex);
        // The stick is held down for one frame and then released, so it moves the selection a
        // single step, from 0 to 1.
        InputManager.ActiveDevice.LeftStick.SetValue(new Vector2(0, -1));
        Engine.Frame();
        InputManager.ActiveDevice.LeftStick.SetValue(Vector2.zero);
        Assert.Equal(1, SelectableButtonManager.CurrentButtonIndex);

        // The pointer selects what it enters, and a click there chooses it: Close.
        manager.SelectableButtonList[2].OnPointerEnter(new PointerEventData(EventSystem.current));
        Assert.Equal(2, SelectableButtonManager.CurrentButtonIndex);
        // Mouse button 0 is down for one frame and up for the next. That click chooses the pointed
        // button, Close, which closes settings and empties the button list.
        Input.SetMouseButton(0, true); Engine.Frame(); Input.SetMouseButton(0, false); Engine.Frame();
        Assert.False(SettingsGUIManager.IsOpen);
        Assert.Empty(manager.SelectableButtonList);

        // OK on the first opens the setting rows in their place.
        Click("Settings");
        Press("Jump");
        // Choosing Game Settings replaces the three buttons with one row per SettingType name,
        // with CameraSpeed selected first.
        Assert.Equal(Enum.GetNames(typeof(SettingType)).Length, manager.SelectableButtonList.Count);
        Assert.Equal("CameraSpeed", manager.CurrentSelectedButton.name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J09_SettingsPauseAndAreSavedOnCloseForTheNextStart()
    {
        var title = OpenTitle();
        Click("Settings");
        Assert.True(SettingsGUIManager.IsOpen);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(title.panel_Title.activeSelf);

        // Jump opens the rows; five steps down from CameraSpeed reach the music volume, and Left
        // lowers it a tenth, from 1 to 0.9.
        Press("Jump");
        Press(KeyCode.DownArrow, 5);
        Press(KeyCode.LeftArrow);
        Assert.Equal(0.9f, SettingsManager.DSettings.Volume_BGM, 4);
        // Closing with Menu restores the time scale and the title panel, and writes DSettings
        // under SettingsKey.
        Press("Menu");
        Assert.False(SettingsGUIManager.IsOpen);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(title.panel_Title.activeSelf);
        Assert.Equal(0.9f, SaveDataManager.Instance.Load(SaveKeyUtility.SettingsKey, new Settings()).Volume_BGM, 4);
        Assert.Empty(Engine.Exceptions);

        // The restart reads the saved settings back, so the lowered volume survives.
        Restart(SceneName.Title);
        Assert.Equal(0.9f, SettingsManager.DSettings.Volume_BGM, 4);
    }

    [Fact]
    public void SettingsResetKeepsTheChosenLanguageOnTheNextStart()
    {
        StartGame(SceneName.Title);
        Engine.Frame();
        // The language panel is handled here rather than through OpenTitle, so that Japanese,
        // language 0, is chosen before the settings are changed.
        Click("Language DropDown");
        Click("Japanese");
        Click("OK");
        Click("Settings");
        // On the rows, Right changes the camera speed. Backspace leaves the rows for the three
        // buttons, and one step down then Jump chooses Reset, bringing the camera speed back to 5.
        Press("Jump");
        Press(KeyCode.RightArrow);
        Press(KeyCode.Backspace);
        Press(KeyCode.DownArrow);
        Press("Jump");
        Assert.Equal(5f, SettingsManager.DSettings.CameraSpeed);
        Press("Menu");

        // After the restart the language is still 0, Japanese, so the reset kept it.
        Restart(SceneName.Title);
        Assert.Equal(0, SettingsManager.DSettings.Language);
        Assert.Equal("Japanese", LocalizationManager.CurrentLanguage);

        // The reset's own save keeps the language too: the game may end before the close.
        Click("Settings");
        // Three steps down reach the language row, where Jump steps Japanese to English, 1.
        // Backspace, Down and Jump then reset with the screen still open, and the restart without
        // a close shows the reset wrote English.
        Press("Jump");
        Press(KeyCode.DownArrow, 3);
        Press("Jump");
        Press(KeyCode.Backspace);
        Press(KeyCode.DownArrow);
        Press("Jump");
        Assert.True(SettingsGUIManager.IsOpen);
        Restart(SceneName.Title);
        Assert.Equal(1, SettingsManager.DSettings.Language);
        Assert.Equal("English", LocalizationManager.CurrentLanguage);
    }

    [Fact]
    public void J10_SettingRowsChangeAndApplyTheirSettings()
    {
        OpenTitle();
        Click("Settings");
        Press("Jump");
        var s = SettingsManager.DSettings;
        // One Right raises the camera speed from 5 to 5.95.
        Press(KeyCode.RightArrow);
        Assert.Equal(5.95f, s.CameraSpeed, 4);

        // Language: OK steps to the next, wrapping past the last; I2 follows.
        Press(KeyCode.DownArrow, 3);
        Press("Jump");
        Assert.Equal(2, s.Language);
        Assert.Equal("Korean", LocalizationManager.CurrentLanguage);
        Press("Jump", 8);
        Assert.Equal("Spanish", LocalizationManager.CurrentLanguage);
        Press("Jump");
        Assert.Equal(0, s.Language);
        Assert.Equal("Japanese", LocalizationManager.CurrentLanguage);

        // Volumes step by a tenth: master 0.9, music 0.5, effects down to 0.
        Press(KeyCode.DownArrow);
        // Each Left takes off 0.1: master goes from 1 to 0.9 with one press, music from 1 to 0.5
        // with five, and effects reach 0 within ten.
        Press(KeyCode.LeftArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.LeftArrow, 5);
        Press(KeyCode.DownArrow);
        Press(KeyCode.LeftArrow, 10);
        Assert.Equal(0.5f, s.Volume_BGM, 4);
        Assert.Equal(0f, s.Volume_SE, 4);

        // Resolution: the next entry, wrapping; the screen keeps within 16:9.
        Press(KeyCode.DownArrow, 2);
        // The ninth SettingButton is the resolution row; its text component is kept so the label
        // can be read after each Jump.
        var label = SettingsGUIManager.Instance.GetComponentsInChildren<SettingButton>()[8].text;
        Press("Jump");
        Assert.Equal("1280 X 720", label.text);
        Assert.Equal(1280, Screen.width);
        Press("Jump", 2);
        Assert.Equal("2560 X 1080", label.text);
        // The 2560 X 1080 entry is wider than 16:9, so the screen is set to 1920 x 1080 instead.
        Assert.Equal(new Vector2Int(1920, 1080), new Vector2Int(Screen.width, Screen.height));
        // The Jump after 2560 X 1080 wraps the resolution index to 0.
        Press("Jump");
        Assert.Equal(0, s.ResoIndex);

        // Full screen flips with OK; the camera distance steps by a tenth of -2.5..5.
        Press(KeyCode.DownArrow);
        Press("Jump");
        Assert.False(s.FullScreen);
        Assert.False(Screen.fullScreen);
        Press(KeyCode.DownArrow);
        // A tenth of the -2.5..5 range is 0.75, so one Right from 0 gives 0.75.
        Press(KeyCode.RightArrow);
        Assert.Equal(0.75f, s.CameraDistance, 4);

        // Closing applies: -20 + 20 v dB, and -80 dB below -18.
        Press("Menu");
        // Master 0.9 goes to AudioListener.volume. Music 0.5 gives -20 + 10 = -10 dB. Effects 0
        // gives -20 dB, which is below -18, so the mixer gets -80 dB.
        Assert.Equal(0.9f, AudioListener.volume, 4);
        Assert.Equal(-10f, Mixer(ConstantScriptable.Sound_BGM), 3);
        Assert.Equal(-80f, Mixer(ConstantScriptable.Sound_SE));
        // A value of 0.15 gives -20 + 3 = -17 dB, which is not below -18, so it is kept as it is.
        SoundManager.VolumeChange(ConstantScriptable.Sound_BGM, 0.15f);
        Assert.Equal(-17f, Mixer(ConstantScriptable.Sound_BGM), 3);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J11_FirstRunLanguagePanelShowsOnceAndKeepsTheChoice()
    {
        StartGame(SceneName.Title);
        Engine.Frame();
        Assert.NotNull(GameObject.Find("Language Panel"));
        Assert.Equal("English", LocalizationManager.CurrentLanguage);
        Click("Language DropDown");
        Click("Japanese");
        // Choosing Japanese closes the dropdown's "Languages" list and saves Language 0 at once;
        // the -1 default would reveal a missing key.
        Assert.Null(GameObject.Find("Languages"));
        Assert.Equal("Japanese", LocalizationManager.CurrentLanguage);
        Assert.Equal(0, SaveDataManager.Instance.Load(SaveKeyUtility.SettingsKey, new Settings { Language = -1 }).Language);
        Click("OK");
        Assert.True(TitleManager.Instance.panel_Title.activeSelf);

        // The debug keys: 1 English, 2 Japanese.
        Press(KeyCode.Alpha1);
        Assert.Equal("English", LocalizationManager.CurrentLanguage);
        Press(KeyCode.Alpha2);
        Assert.Equal("Japanese", LocalizationManager.CurrentLanguage);
        Assert.Empty(Engine.Exceptions);

        // With the language saved, the restart skips the panel and keeps Japanese.
        Restart(SceneName.Title);
        Assert.Null(GameObject.Find("Language Panel"));
        Assert.True(TitleManager.Instance.panel_Title.activeSelf);
        Assert.Equal("Japanese", LocalizationManager.CurrentLanguage);
    }

    [Fact]
    public void I2LanguageSamplesSetTheirLanguage()
    {
        // A ToggleLanguage object is created and left for 3.1 s, after which the current language
        // is English.
        new GameObject("Toggle", typeof(ToggleLanguage));
        Engine.Seconds(3.1f);
        Assert.Equal("English", LocalizationManager.CurrentLanguage);

        var flag = new GameObject("Flag", typeof(SimpleButton), typeof(dfSetLanguage));
        flag.GetComponent<dfSetLanguage>().Language = "French";
        // The flag gets a SimpleButton next to its dfSetLanguage, and OnMouseUp is sent as a mouse
        // release would send it.
        flag.SendMessage("OnMouseUp");
        Assert.Equal("French", LocalizationManager.CurrentLanguage);
        var tk2d = new GameObject("tk2d").AddComponent<tk2dChangeLanguage>();
        // Klingon is not applied, and French stays current; SetLanguage_Spanish then switches to
        // Spanish.
        tk2d.SetLanguage("Klingon");
        Assert.Equal("French", LocalizationManager.CurrentLanguage);
        tk2d.SetLanguage_Spanish();
        Assert.Equal("Spanish", LocalizationManager.CurrentLanguage);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J12_PadStylePicksThePromptsAndTheStickMovesTheCursor()
    {
        OpenTitle();
        var prompts = UnityEngine.Object.FindObjectOfType<ControllerTypeUGUI>().transform;
        // The prompt object's children are named per style, and shown() joins the names of the
        // active ones.
        Func<string> shown = () => string.Join(",", prompts.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Assert.Equal("Prompts KEYBOARD", shown());

        // The first pad with a known style decides, rechecked when the pad count changes.
        var xbox = new InputDevice("Xbox", InputDeviceStyle.XboxOne);
        var ps = new InputDevice("PS4", InputDeviceStyle.PlayStation4);
        // Attaching Xbox picks its prompts. Adding a PS4 pad keeps Xbox as the first pad. Removing
        // Xbox leaves PS4, and removing both returns to the keyboard prompts.
        InputManager.AttachDevice(xbox); Engine.Frame();
        Assert.Equal("Prompts XBOX", shown());
        InputManager.AttachDevice(ps); Engine.Frame();
        Assert.Equal("Prompts XBOX", shown());
        InputManager.DetachDevice(xbox); Engine.Frame();
        Assert.Equal("Prompts PS4", shown());
        InputManager.DetachDevice(ps); Engine.Frame();
        Assert.Equal("Prompts KEYBOARD", shown());
        var pad = new InputDevice("Switch", InputDeviceStyle.NintendoSwitch);
        InputManager.AttachDevice(pad); Engine.Frame();
        Assert.Equal("Prompts Switch", shown());
        Assert.Equal(CTRLType.Switch, ControllerManager.Instance.CurrentCTRL);

        // 500 canvas units a second, kept inside the canvas.
        var cursor = GameObject.Find("Cursor").GetComponent<RectTransform>();
        // At 500 units a second, reaching 100 after 10 frames means each frame advances 0.02 s
        // here. Moving with the stick also hides the system cursor.
        pad.LeftStick.SetValue(new Vector2(1, 0));
        Engine.Frames(10);
        Assert.Equal(100f, cursor.anchoredPosition.x, 2);
        Assert.False(Cursor.visible);
        // A further 100 frames would carry the cursor 1000 units more, but it stops at 960.
        Engine.Frames(100);
        Assert.Equal(960f, cursor.anchoredPosition.x, 2);
        // The title's deer head follows the cursor's point, 2 units before the camera.
        Engine.Frames(100);
        var head = GameObject.Find("Title Head").transform.position;
        Assert.Equal(960f, head.x, 0);
        Assert.Equal(0f, head.y, 0);
        Assert.Equal(2f, head.z, 1);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AchievementsOpenFromTheTitleAndTheirCloseReturnsToIt()
    {
        var title = OpenTitle();
        Click("Achievements");
        // Achievements hide the title panel, stop time and offer only a Close button, which Jump
        // chooses.
        Assert.True(SteamAchievements.IsOpen);
        Assert.False(title.panel_Title.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(new[] { "Close" }, SelectableButtonManager.Instance.SelectableButtonList.Select(b => b.name));

        Press("Jump");
        Assert.False(SteamAchievements.IsOpen);
        Assert.True(title.panel_Title.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Exceptions);
    }
}
