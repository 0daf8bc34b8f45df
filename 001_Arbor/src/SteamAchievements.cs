/*
 * Tracks 18 achievement flags and four progress counters, shows unlock popups and drives the
 * achievements menu. Start and ReloadData read the flags and counters from SaveDataManager, and
 * OnDisable writes them back. Unlock sets a flag, reports it to Steam when Steam is initialized,
 * and checks whether every other achievement is done so the All achievement can be granted. It
 * then saves the flags and shows a popup, which Update hides after popWaitTime seconds. The static
 * counter methods raise unlocks once their thresholds are reached.
 */
using UnityEngine;
using Steamworks;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Achievement ids. The value is the index into AchievementFlag and the number in the Steam name
/// "SteamACHV_" + value, so it must not change. All (0) is granted once 1 to 17 are set; 3 and 4
/// (the boss duel and the hospital ending, read by number) and 17 have no name in code.
/// </summary>
public enum ACHVType
{
	All = 0,
	Victim = 1,
	Town_Musicians_of_Bremen = 2,
	Like_a_Truck = 5,
	Big_Time_Monkey = 6,
	Rhinosaber = 7,
	Stop = 8,
	Counting_Sheep = 9,
	_100_BEEF = 10,
	Dead_or_Deer = 11,
	Deer_hunting = 12,
	Kept_You_Waiting = 13,
	Dunkleosteus = 14,
	God_Disguised_as_a_Cow = 15,
	The_Divine_Move = 16,
}

public class SteamAchievements : SingletonMonoBehaviour<SteamAchievements>
{
	/// <summary>
	/// One entry per achievement id, 18 in all, passed together with the unlocked flag to each menu
	/// entry's Activate. It must hold at least AchievementMaxNum entries.
	/// </summary>
	List<bool> Secrets= new List<bool>
	{
		false,
		false,
		true,
		true,
		true,
		true,
		false,
		true,
		true,
		false,
		false,
		false,
		false,
		true,
		true,
		false,
		false,
		true,
	};


	public const int AchievementMaxNum = 18;
	public bool[] AchievementFlag;



	#region Counts

	int countSheep = 0;
	int countBeef = 0;
	int countDeerfy = 0;
	int countGun = 0;

	#endregion Counts



	public static bool IsOpen
	{
		get
		{
			if (!SteamAchievements.Instance) return false;
			else
				return SteamAchievements.Instance.AchievementsParent.IsOpen;
		}
	}


	[SerializeField]
	SelectableButtonParent AchievementsParent;

	[SerializeField]
	List<AchievementsUGUI> AchievementsUGUIs;

	[SerializeField]
	UIAnimationPopup popup;
	[SerializeField]
	UIAnimationPopup popupAll;
	[SerializeField]
	Image popupImage;
	[SerializeField]
	List<Sprite> Sprites;
	[SerializeField]
	CanvasGroup popupGroup;
	[SerializeField]
	GameObject debugPanel;

	float popWaitTime;
	float popCurrentTime;


	/// <summary>
	/// Sets defaults when the component is created; Start then replaces the array with the saved
	/// flags. popWaitTime is in seconds.
	/// </summary>
	public SteamAchievements()
	{
		AchievementFlag = new bool[AchievementMaxNum];
		popWaitTime = 4;
	}

	public bool IsPopupEnabled(int index)
	{
		// Returns true for every index, so each unlock shows its popup.
		return true;
	}

	void Start()
	{
		AchievementFlag = SaveDataManager.Instance.Load(SaveKeyUtility.AchievementFlag, new bool[AchievementMaxNum]);

		countSheep = SaveDataManager.Instance.Load(SaveKeyUtility.CountSheep, 0);
		countBeef = SaveDataManager.Instance.Load(SaveKeyUtility.CountBeef, 0);
		countDeerfy = SaveDataManager.Instance.Load(SaveKeyUtility.CountDeerfy, 0);
		countGun = SaveDataManager.Instance.Load(SaveKeyUtility.CountGun, 0);


		if (SteamManager.Initialized)
		{
			Debug.Log($"Steamの初期化成功, AppID : {SteamUtils.GetAppID()}");
			Debug.Log(SteamFriends.GetPersonaName());
		}
		else
			Debug.Log($"Steam 初期化失敗");

		popup.SetActive(false);
		popupAll.SetActive(false);

		debugPanel.SetActive(false);
	}

	void Update()
	{
		if (popCurrentTime > 0)
		{
			// Uses unscaled time so the popup still times out while DoAchievements has set the
			// time scale to zero.
			popCurrentTime -= Time.unscaledDeltaTime;

			if (popCurrentTime <= 0)
			{
				popup.SetActive(false);
				popupAll.SetActive(false);
			}
		}
	}

	public static void DeleteData()
	{
		if (!SteamAchievements.Instance) return;

		SteamAchievements.Instance._DeleteData();
	}

	/// <summary>
	/// Clears the flags and counters in memory only. The cleared values reach the save data when
	/// OnDisable writes them.
	/// </summary>
	public void _DeleteData()
	{
		countSheep = 0;
		countBeef = 0;
		countDeerfy = 0;
		countGun = 0;

		AchievementFlag = new bool[SteamAchievements.AchievementMaxNum];
	}

	public void ReloadData()
	{
		AchievementFlag = SaveDataManager.Instance.Load(SaveKeyUtility.AchievementFlag, new bool[SteamAchievements.AchievementMaxNum]);

		countSheep = SaveDataManager.Instance.Load(SaveKeyUtility.CountSheep, 0);
		countBeef = SaveDataManager.Instance.Load(SaveKeyUtility.CountBeef, 0);
		countDeerfy = SaveDataManager.Instance.Load(SaveKeyUtility.CountDeerfy, 0);
		countGun = SaveDataManager.Instance.Load(SaveKeyUtility.CountGun, 0);
	}

	void OnDisable()
	{
		if (!SteamAchievements.Instance) return;
		if (!SaveDataManager.Instance) return;

		SaveDataManager.Instance.Save(SaveKeyUtility.AchievementFlag, SteamAchievements.Instance.AchievementFlag);
		SaveDataManager.Instance.Save(SaveKeyUtility.CountSheep, countSheep);
		SaveDataManager.Instance.Save(SaveKeyUtility.CountBeef, countBeef);
		SaveDataManager.Instance.Save(SaveKeyUtility.CountDeerfy, countDeerfy);
		SaveDataManager.Instance.Save(SaveKeyUtility.CountGun, countGun);
	}

	public void DoAchievements(bool open)
	{
		// Pauses the space battle timeline while the menu is open and resumes it on close.
		if (SpaceManager.Instance)
			SpaceManager.Instance.DoMenu(open);

		if (UIManager.Instance)
			UIManager.Instance.MenuParent.SetActive(false);
		if (MenuManagerWithoutUIManager.Instance)
			MenuManagerWithoutUIManager.Instance.MenuParent.SetActive(false);
		if (TitleManager.Instance)
		{
			if (!open)
				TitleManager.Instance.panel_Title.SetActive(true);
			else
			{
				TitleManager.Instance.panel_Title.SetActive(false);
				UnityEngine.Cursor.lockState = CursorLockMode.None;
				UnityEngine.Cursor.visible = true;
			}
		}


		// ToZero freezes gameplay while the menu is open; ToOne restores it on close.
		if (open)
			TimeScaleManager.ToZero();
		else
			TimeScaleManager.ToOne();


		AchievementsParent.SetActive(open);

		// Refreshes every menu entry from the current flags on both open and close.
		SetupAchievements();
	}

	void SetupAchievements()
	{
		// Starts at 1 because All has no menu entry. AchievementsUGUIs must therefore have at
		// least 18 entries.
		for (int ach = 1; ach < AchievementMaxNum; ach++)
			AchievementsUGUIs[ach].Activate(SteamAchievements.Instance.AchievementFlag[ach], Secrets[ach]);
	}

	public static void Unlock(ACHVType achv)
	{
		if (!SteamAchievements.Instance) return;
		SteamAchievements.Instance._Unlock(achv);
	}

	public void _Unlock(ACHVType achv)
	{
		int achvNum = (int)achv;

		// A repeated unlock returns here, with no Steam call, save or popup.
		if (AchievementFlag[achvNum])
			return;

		AchievementFlag[achvNum] = true;

		DLCParent.UnlockCheck();

		if (SteamManager.Initialized)
		{
			SteamUserStats.SetAchievement("SteamACHV_" + achvNum);
			SteamUserStats.StoreStats();
		}
		else
			print("steam初期化されてない");

		// Runs before the save, so an All flag set here is stored in the same write.
		AllAchievementFinishedCheck();

		SaveDataManager.Instance.Save(SaveKeyUtility.AchievementFlag, AchievementFlag);
		if (IsPopupEnabled(achvNum))
		{
			popCurrentTime = popWaitTime;
			// Sprites is indexed by achievement id.
			popupImage.sprite = Sprites[achvNum];
			popup.SetActive(true);
		}
	}

	public void AllAchievementFinishedCheck()
	{
		if (AchievementFlag[(int)ACHVType.All])
			return;

		// Walks ids 1 to 17 by casting; any missing flag ends the check without granting All.
		for (ACHVType i = ACHVType.Victim; i < (ACHVType)AchievementMaxNum; ++i)
		{
			if (!AchievementFlag[(int)i])
				return;
		}

		if (SteamManager.Initialized)
		{
			SteamUserStats.SetAchievement("SteamACHV_" + (int)ACHVType.All);
			SteamUserStats.StoreStats();
		}
		else
			print("steam初期化されてない");

		AchievementFlag[(int)ACHVType.All] = true;

		if (IsPopupEnabled((int)ACHVType.All))
		{
			popCurrentTime = popWaitTime;
			// Shares one timer with the single-achievement popup, so Update hides both together.
			popupAll.SetActive(true);
		}
	}

	public static void CountSheep()
	{
		if (!SteamAchievements.Instance) return;

		// Counters are saved only in OnDisable, unlike flags, which _Unlock saves at once.
		SteamAchievements.Instance.countSheep += 1;

		if (SteamAchievements.Instance.countSheep >= 100)
			SteamAchievements.Unlock(ACHVType.Counting_Sheep);
	}

	public static void CountBeef()
	{
		if (!SteamAchievements.Instance) return;

		SteamAchievements.Instance.countBeef += 1;

		// The fourth call unlocks _100_BEEF. Later calls still reach Unlock, which returns early
		// because the flag is already set.
		if (SteamAchievements.Instance.countBeef >= 4)
			SteamAchievements.Unlock(ACHVType._100_BEEF);
	}

	public static void CountDeerfy()
	{
		if (!SteamAchievements.Instance) return;

		SteamAchievements.Instance.countDeerfy += 1;

		if (SteamAchievements.Instance.countDeerfy >= 10)
			SteamAchievements.Unlock(ACHVType.Dead_or_Deer);
	}

	public static void CountGun()
	{
		if (!SteamAchievements.Instance) return;

		SteamAchievements.Instance.countGun += 1;

		if (SteamAchievements.Instance.countGun >= 30)
			SteamAchievements.Unlock(ACHVType.Deer_hunting);
	}
}
