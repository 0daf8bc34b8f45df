/*
 * Runs the space battle as a timeline whose progress drains an energy bar, with the difficulty set
 * by a saved loss count. Start reads the count and sets the heart count from it. It may hide early
 * waves and jump the timeline past them, and it picks the voice clips. Update maps timeline time
 * onto the bar every frame. When the timeline stops, the stopped callback only sets a flag, and
 * the next Update finishes the battle by playing the end timeline and resetting the count; Dead
 * instead pauses and raises the count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class SpaceManager : SingletonMonoBehaviour<SpaceManager>
{
	public static int SpaceLoseCount
	{
		get
		{
			// Defaults to 1 when nothing is saved. FinishBattle_2 writes 1 back, and Dead writes
			// the capped heart count plus one.
			return SaveDataManager.Instance.Load(SaveKeyUtility.SpaceLoseCount, 1);
		}
	}

	public static int SkipWave1Count = 3;
	public static int SkipWave2Count = 9;

	public static bool IsWave1Skip
	{
		get
		{
			return SpaceLoseCount > SkipWave1Count;
		}
	}


	public int DebugCount = -1;
	[SerializeField]
	PlayableDirector battleTimeline;
	double battleTimelineDuration;
	[SerializeField]
	private EnergyBar bar;
	[SerializeField]
	private ETFXPitchRandomizer audio;
	private int currentTime;
	[SerializeField]
	private float wave2Time, wave3Time;

	List<AudioClip> Voices;
	List<AudioClip> Voices_Damaged;

	[SerializeField]
	private EnergyBarToolkit.RepeatedRendererUGUI repeated;

	public bool CantSkip = false;


	int hCount = 1;

	bool playedPlayable;

	[SerializeField]
	GameObject wave1, wave2;


	private void OnDisable()
	{
		print("SpaceManager OnDisable");
		battleTimeline.stopped -= FinishBattle;
	}

	int hpMaxValue;

	// Start is called before the first frame update
	void Start()
	{
		SaveDataManager.Instance.Save(SaveKeyUtility.ReachedSpace, true);

		hCount = SpaceLoseCount;
		// Capped at 25, so a saved 40 gives 25 hearts. Because Dead saves hCount + 1, the stored
		// count tops out at 26.
		hCount = Mathf.Min(25, hCount);
		repeated.repeatCount = hCount;
		DeeeerManager.Instance.DStatusScript.ChangeHeartSize(hCount);

		// With a count of 5, wave 1 is hidden and the timeline starts at the point derived from
		// wave2Time; only counts above 9 also drop wave 2. Start calls StartBattle only on this
		// path.
		if (hCount > SkipWave1Count)
		{
			wave1.SetActive(false);
			battleTimeline.time = 166.6f * wave2Time / 9997f;

			if (hCount > SkipWave2Count)
			{
				wave2.SetActive(false);
				battleTimeline.time = 166.6f * wave3Time / 9997f;
			}

			StartCoroutine(WaitAndStartBattle());
		}

		battleTimelineDuration = battleTimeline.duration;
		hpMaxValue = bar.valueMax;

		bool isFemale = SaveDataManager.Instance.Load(SaveKeyUtility.CharacterCustom_IsFemale, false);
		if (isFemale)
		{
			Voices = ScriptableObjectManager.EnemyData.EnemyList[10].Voices_Dead;
			Voices_Damaged = ScriptableObjectManager.EnemyData.EnemyList[10].Voices_Damaged;
		}
		else
		{
			Voices = ScriptableObjectManager.EnemyData.EnemyList[9].Voices_Dead;
			Voices_Damaged = ScriptableObjectManager.EnemyData.EnemyList[9].Voices_Damaged;
		}

	}

	System.Collections.IEnumerator WaitAndStartBattle()
	{
		// Waits until the end of this frame so the jumped timeline time is in place before Play.
		yield return new WaitForEndOfFrame();
		StartBattle();
	}

	void Update()
	{
		// The bar shows the remaining fraction. With duration 100, time 25 and a max of 200,
		// currentTime is 50 and the bar is set to 150.
		currentTime = (int)(battleTimeline.time / battleTimelineDuration * (double)hpMaxValue);
		bar.SetValueCurrent(hpMaxValue - currentTime);

		// Finishing runs here, in the frame after the stopped callback rather than inside it.
		if (playedPlayable)
			FinishBattle_2();
	}

	public void DoMenu(bool open)
	{
		if (open)
		{
			battleTimeline.Pause();
		}
		else
		{
			// Stays paused while a scene load is under way.
			if (!LoadSceneAcync.IsLoading())
				battleTimeline.Resume();
		}
	}

	public void StartBattle()
	{
		battleTimeline.stopped += FinishBattle;
		battleTimeline.Play();
	}

	void FinishBattle(PlayableDirector playableDirector)
	{
		battleTimeline.stopped -= FinishBattle;

		playedPlayable = true;
	}

	void FinishBattle_2()
	{
		playedPlayable = false;

		bool hasStopAchievement = SteamAchievements.Instance.AchievementFlag[(int)ACHVType.Stop];
		// CantSkip stays true until the Stop achievement has been unlocked.
		CantSkip = hasStopAchievement == false;

		if (CityTimelineManager.Instance)
		{
			CityTimelineManager.Instance.PlayTimeline(PlayableType.SpaceEnd);
			SaveDataManager.Instance.Save(SaveKeyUtility.SpaceLoseCount, 1);
		}
	}

	public void YouDieVoicePlay()
	{
		// Random.Range with int arguments excludes the upper bound, so the index is valid for any
		// non-empty list.
		int voiceIndex = Random.Range(0, Voices.Count);
		audio.Play(Voices[voiceIndex]);
	}

	public void YouDamagedVoicePlay()
	{
		int voiceIndex = Random.Range(0, Voices_Damaged.Count);
		audio.Play(Voices_Damaged[voiceIndex]);
	}

	public void Dead()
	{
		battleTimeline.Pause();
		SaveDataManager.Instance.Save(SaveKeyUtility.SpaceLoseCount, hCount + 1);
	}
}
