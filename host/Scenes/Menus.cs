using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Menus and settings: the settings screen in the manager container; the button navigator, and the
/// title's settings and delete buttons, idle timer, first-run language panel, pad cursor and
/// prompts; the city's pause menu with its tabs; the attract video scene.
/// </summary>
public static partial class SceneTable
{
    static partial void MenusContainer(GameObject container)
    {
        Build.Get<ConstantScriptable>(container.GetComponentInChildren<ScriptableObjectManager>(), "constant").Resolutions =
            new[] { new Vector2Int(1280, 720), new Vector2Int(1920, 1080), new Vector2Int(2560, 1080) };
        // Keeps the window within 16:10..16:9 from the start.
        Build.Object("ScreenManager", container.transform, typeof(ScreenManager));

        // The settings screen: a menu group (contents, reset, close) and a row for each setting.
        var root = Build.Object("Settings Canvas", container.transform, typeof(RectTransform), typeof(Canvas));
        var call = root.AddComponent<SettingCall>();
        var gui = root.AddComponent<SettingsGUIManager>();
        var panel = Build.Object("Settings Panel", root.transform, typeof(RectTransform), typeof(CanvasGroup));
        panel.GetComponent<CanvasGroup>().alpha = 0;
        var menu = Build.Object("Setting Menu", panel.transform, typeof(RectTransform), typeof(SelectableButtonGroup));
        Choice(menu.transform, "Game Settings", call.ChangeSettings);
        Choice(menu.transform, "Reset", gui.Reset);
        Choice(menu.transform, "Close", () => SettingsGUIManager.Instance.GetComponent<SettingCall>().DoSettings(false));

        var contents = Build.Object("Setting Contents", panel.transform, typeof(RectTransform), typeof(SelectableButtonGroup));
        var inputType = typeof(SettingButton).GetField("settingInputType", BindingFlags.Instance | BindingFlags.NonPublic).FieldType;
        var rows = new Dictionary<SettingType, SettingButton>();
        foreach (SettingType type in Enum.GetValues(typeof(SettingType)))
        {
            var row = Build.Object(type.ToString(), contents.transform, typeof(RectTransform));
            var button = Build.Add<SettingButton>(row, "selectedMark", Build.Object("Selected", row.transform));
            int kind = 0;
            if (type == SettingType.Language || type == SettingType.ResolutionIndex)
            {
                kind = 2;
                button.text = Build.Object("Text", row.transform, typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
            }
            else if (type == SettingType.CameraSpeed || type == SettingType.CameraDistance || type.ToString().StartsWith("Volume"))
            {
                kind = 1;
                button.slider = Build.Object("Slider", row.transform, typeof(RectTransform)).AddComponent<Slider>();
                if (type == SettingType.CameraSpeed) { button.slider.maxValue = 10; button.slider.minValue = 0.5f; }
                if (type == SettingType.CameraDistance) { button.slider.maxValue = 5; button.slider.minValue = -2.5f; }
            }
            else button.toggle = Build.Object("Toggle", row.transform, typeof(RectTransform)).AddComponent<Toggle>();
            Build.Set(button, "settingInputType", Enum.ToObject(inputType, kind));
            rows[type] = button;
        }
        Build.Add<SettingsGUIManager>(root,
            "SettingButtonDictionary", rows,
            "SettingButtonList", new List<SettingButton>(rows.Values).ToArray(),
            "CanvasGroup", panel.GetComponent<CanvasGroup>(),
            "SettingMenuGroup", menu.GetComponent<SelectableButtonGroup>(),
            "SettingContentsGroup", contents.GetComponent<SelectableButtonGroup>(),
            "settingCover", Build.Object("Setting Cover", panel.transform),
            "settingButtonCover", Build.Object("Setting Button Cover", panel.transform));
        panel.SetActive(false);
    }

    static partial void MenusTitle()
    {
        var title = UnityEngine.Object.FindObjectOfType<TitleManager>();
        var canvas = title.transform;
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1920, 1080);
        // An overlay canvas covers the screen: its centre is the screen's centre.
        canvas.position = new Vector3(960, 540, 0);
        Build.Object("SelectableButtonManager", null, typeof(SelectableButtonManager));

        // The title's start, settings and delete buttons; yes and no on the delete panel.
        var call = title.gameObject.AddComponent<SettingCall>();
        Click(title.panel_Title.transform, "Start", title.StartScene);
        Click(title.panel_Title.transform, "Settings", () => call.DoSettings(true));
        Click(title.panel_Title.transform, "Delete Data", () => title.ShowDeleteDataPanel(true));
        Click(title.panel_Title.transform, "Achievements", () => SteamAchievements.Instance.DoAchievements(true));
        var deletePanel = Build.Get<GameObject>(title, "panel_DeleteData");
        var erase = deletePanel.AddComponent<EraseData>();
        Click(deletePanel.transform, "Yes", erase.EraseDataAll);
        Click(deletePanel.transform, "No", () => title.ShowDeleteDataPanel(false));
        // The boss battle (shown once space is reached) and the credits load through a scene changer.
        var changer = Build.Object("SceneChanger", canvas).AddComponent<SceneChanger>();
        Build.Add<Button>(Build.Get<GameObject>(title, "bossButton")).onClick.AddPersistentListener(() => changer.Load_ForEvent(SceneName.CityFutureBossDeer));
        Click(title.panel_Title.transform, "Credits", () => changer.Load_ForEvent(SceneName.Credits));

        // After a minute without input the attract video plays; the seconds left show here.
        Build.Add<PVTimeChecker>(Build.Object("PV Time", canvas, typeof(RectTransform)),
            "pvRemainingTimeText", Build.Object("PV Time Text", canvas, typeof(RectTransform), typeof(Text)).GetComponent<Text>());

        // The first-run language panel on the start panel: a drop-down of the languages and OK.
        var languagePanel = Build.Object("Language Panel", Build.Get<GameObject>(title, "panel_Start").transform, typeof(RectTransform));
        var dropdown = Build.Object("Language DropDown", languagePanel.transform, typeof(RectTransform));
        var choices = Build.Object("Languages", dropdown.transform, typeof(RectTransform));
        var localize = Build.Add<LocalizeEnglish>(Build.Object("Localize", canvas),
            "dropdown", dropdown.AddComponent<DDropDown>(), "languagePanel", languagePanel);
        var labels = new List<TextMeshProUGUI>();
        for (int i = 0; i < LanguageUtility.LanguageList.Count; i++)
        {
            int index = i;
            var choice = Click(choices.transform, LanguageUtility.LanguageList[i], () => localize.SetLanguage(index));
            labels.Add(Build.Object("Label", choice.transform, typeof(RectTransform)).AddComponent<TextMeshProUGUI>());
            labels[i].text = LanguageUtility.LanguageList[i];
        }
        Build.Add<DDropDown>(dropdown, "labels", labels, "buttonPanrent", choices);
        dropdown.AddComponent<Button>().onClick.AddPersistentListener(dropdown.GetComponent<DDropDown>().Pressed);
        choices.SetActive(false);
        Click(languagePanel.transform, "OK", title.StartTitle);
        // Debug keys 1 and 2: English and Japanese.
        var command = Build.Add<LocalizeCommand>(localize.gameObject);
        Build.Get<UnityEvent>(command, "Localize_English").AddPersistentListener(() => localize.SetLanguage(1));
        Build.Get<UnityEvent>(command, "Localize_Japanese").AddPersistentListener(() => localize.SetLanguage(0));

        // The pad's cursor and the button prompts for each controller type.
        var cursor = Build.Add<CursorController>(Build.Object("Cursor", canvas, typeof(RectTransform), typeof(Image)), "canvas", canvas.GetComponent<RectTransform>());
        // The deer's head in front of the camera follows the cursor.
        Build.Add<TitleHeadMove>(Build.Object("Title Head", null, typeof(Rigidbody)), "cursor", cursor);
        Prompts(canvas);
    }

    static partial void MenusCity()
    {
        var ui = CityCanvas.GetComponent<UIManager>();
        Build.Object("MenuManager", CityCanvas.transform, typeof(MenuManager));
        Build.Object("SelectableButtonManager", null, typeof(SelectableButtonManager));
        var menu = ui.MenuParent.gameObject;
        var handlers = Build.Object("Menu Handlers", menu.transform);
        var menuCall = handlers.AddComponent<MenuCall>();
        var settingCall = handlers.AddComponent<SettingCall>();
        var quit = handlers.AddComponent<GameQuit>();

        // Tabs along the top, each showing its panel: the menu's choices, the controls, about.
        var bar = Build.Add<MenuBar>(Build.Object("MenuBar", menu.transform, typeof(RectTransform)),
            "color_Normal", Color.white, "color_Selected", Color.yellow);
        var tabs = new List<Image>();
        var tabChildren = new List<Image>();
        var panels = new List<GameObject>();
        foreach (var name in new[] { "Menu", "Controls", "About" })
        {
            var tab = Build.Object(name + " Tab", bar.transform, typeof(RectTransform), typeof(Image), typeof(Button));
            var image = tab.GetComponent<Image>();
            tab.GetComponent<Button>().onClick.AddPersistentListener(() => bar.Selected(image));
            tabs.Add(image);
            tabChildren.Add(Build.Object("Label", tab.transform, typeof(RectTransform), typeof(Image)).GetComponent<Image>());
            panels.Add(Build.Object(name + " Panel", menu.transform, typeof(RectTransform)));
        }
        Build.Add<MenuBar>(bar.gameObject, "Buttons", tabs, "ButtonsChildren", tabChildren, "Panels", panels);
        Choice(panels[0].transform, "Resume", () => menuCall.DoMenu(false));
        // In the cities the deer can go back to the start point.
        var scene = SceneManager.GetActiveScene().name;
        if (scene == SceneName.City || scene == SceneName.CityFuture)
            Choice(panels[0].transform, "Start Point", () => { menuCall.DoMenu(false); DeeeerManager.Instance.SetStartPosition(); });
        Choice(panels[0].transform, "Settings", () => settingCall.DoSettings(true));
        Choice(panels[0].transform, "Quit", quit.Quit);

        // The prompt style can be picked by hand; each option is labelled with its style's name.
        var dd = Build.Object("Controller DropDown", panels[1].transform, typeof(RectTransform), typeof(Dropdown)).GetComponent<Dropdown>();
        dd.captionText = Build.Object("Caption", dd.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        var names = new Dictionary<CTRLType, Text>();
        foreach (CTRLType type in Enum.GetValues(typeof(CTRLType)))
        {
            dd.options.Add(new Dropdown.OptionData());
            names[type] = Build.Object(type.ToString(), dd.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
            names[type].text = type.ToString();
        }
        var controllerDropDown = Build.Add<ControllerDropDown>(dd.gameObject, "CTRLTexts", names);
        dd.onValueChanged.AddPersistentListener(controllerDropDown.Change);
        panels[1].SetActive(false);
        panels[2].SetActive(false);

        // The menu starts closed.
        menu.GetComponent<CanvasGroup>().alpha = 0;
        menu.SetActive(false);
        Prompts(CityCanvas.transform);
    }

    static partial void MenusRegister()
    {
        // The attract video; Menu goes back to the city.
        SceneManager.Register("PV Scene", () =>
        {
            var canvas = SceneBase();
            var video = Build.Object("Video Player", null, typeof(VideoPlayer)).GetComponent<VideoPlayer>();
            video.Play();
            Build.Add<PVScript>(canvas, "videoPlayer", video);
        });
    }

    /// <summary>A button of a navigable group, with its selection mark, choosing the action.</summary>
    static SelectableButton Choice(Transform parent, string name, UnityAction action)
    {
        var go = Build.Object(name, parent, typeof(RectTransform));
        var button = Build.Add<SelectableButton>(go, "selectedMark", Build.Object("Selected", go.transform));
        Build.Get<UnityEvent>(button, "ChoosedEvent").AddPersistentListener(action);
        return button;
    }

    /// <summary>A button clicked by the pointer.</summary>
    static Button Click(Transform parent, string name, UnityAction action)
    {
        var button = Build.Object(name, parent, typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
        button.onClick.AddPersistentListener(action);
        return button;
    }

    /// <summary>One set of button prompts a controller type, in CTRLType order.</summary>
    static void Prompts(Transform parent)
    {
        var prompts = Build.Object("Prompts", parent, typeof(RectTransform));
        var sets = new List<GameObject>();
        foreach (CTRLType type in Enum.GetValues(typeof(CTRLType)))
            sets.Add(Build.Object("Prompts " + type, prompts.transform, typeof(RectTransform), typeof(Image)));
        Build.Add<ControllerTypeUGUI>(prompts, "UGUIs", sets.ToArray());
    }
}
