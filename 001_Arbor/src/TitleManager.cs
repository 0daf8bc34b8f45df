/*
 * Runs the title screen panels and sends the game into the first scene. Start shows the cursor,
 * plays the title music, shows the boss button only after the space stage has been reached
 * (SpaceManager.Start saves that flag) and sets the master volume. StartScene picks character edit
 * or the city depending on a saved flag. Update lets the menu and cancel buttons close or change
 * the settings screen.
 */
using UnityEngine;

public class TitleManager : SingletonMonoBehaviour<TitleManager>
{
	[SerializeField]
	private GameObject panel_Start;
	[SerializeField]
	public GameObject panel_Title;
	[SerializeField]
	private GameObject panel_DeleteData;

	[SerializeField]
	GameObject bossButton;

	void Start()
	{
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;

		BGMManager.PlayBGM_Title();

		var reachedSpace = SaveDataManager.Instance.Load(SaveKeyUtility.ReachedSpace, false);
		bossButton.SetActive(reachedSpace);

		SoundManager.VolumeChange(ConstantScriptable.Sound_Master, 1);
	}

	void Update()
	{
		Check_Settings();
	}

	public void StartTitle()
	{
		print("StartTitle");

		panel_Start.SetActive(false);
		panel_Title.SetActive(true);
	}

	public void ShowDeleteDataPanel(bool active)
	{
		if (active)
		{
			panel_Title.SetActive(false);
			panel_DeleteData.SetActive(true);
		}
		else
		{
			panel_DeleteData.SetActive(false);
			panel_Title.SetActive(true);
		}
	}

	public void StartScene()
	{
		SaveDataManager.Instance.Save(SaveKeyUtility.CurrentZoneType, ZoneType.Other);

		// The first run goes to character edit; once DoneCharaEdit is saved, the city scene loads
		// directly.
		if (SaveDataManager.Instance.Load(SaveKeyUtility.DoneCharaEdit, false) == false)
		{
			SceneChanger.Load(SceneName.CharacterEdit);
		}
		else
		{
			SceneChanger.Load(SceneName.City);
		}
	}

	/// <summary>
	/// The Menu button closes the settings, and Cancel calls ChangeSettings(false). Update ignores
	/// the return value, which is true when a button was handled or the settings are open.
	/// </summary>
	bool Check_Settings()
	{
		if (SettingsGUIManager.Instance && SettingsGUIManager.IsOpen)
		{
			if (InputUtility.GetButtonDown("Menu"))
			{
				SettingsGUIManager.Instance.DoSettings(false);
				return true;
			}
			else if (InputUtility.GetButtonDown_Cancel())
			{
				SettingsGUIManager.Instance.ChangeSettings(false);
				return true;
			}
		}
		return SettingsGUIManager.IsOpen;
	}
}
