/*
 * Collects thrill points and raises the disaster level when they cross per-level thresholds. Start
 * reads the thresholds from the spawn list for the current era and applies the serialized starting
 * level. AddThrill adds points, recomputes the level and refreshes the bar, which shows progress
 * between the previous threshold and the current one. Setting a level changes the letter sprites,
 * the time of day, the save flags and the city timeline.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;

/// <summary>
/// Disaster levels from E (lowest) to A (highest). The value is the index into the spawn lists,
/// NecessaryThrill and AlphabetSprites.
/// </summary>
public enum DisasterLevel
{
	E,
	D,
	C,
	B,
	A,
}

public class ThrillManager : SingletonMonoBehaviour<ThrillManager>
{
	public DisasterLevel CurrentDisasterLV;

	[SerializeField] List<Sprite> AlphabetSprites;

	public float CurrentThrill;
	float[] NecessaryThrill;

	public DisasterLevel jumpDisasterLevel;

	[SerializeField]
	ProceduralImage DisasterLVImage_Front;
	[SerializeField]
	ProceduralImage DisasterLVImage_Front2;
	[SerializeField]
	Image DisasterLVImage_Back;
	[SerializeField]
	DisasterLevel maxLevel;

	void Start()
	{
		EnemySpawn[] spawnList;

		if (EraManager.CurrentEra == EraType.Normal)
			spawnList = ScriptableObjectManager.EnemyData.EnemySpawnList;
		else
			spawnList = ScriptableObjectManager.EnemyData.EnemySpawnList_Future;

		// NecessaryThrill[d] is the total thrill needed to leave level d.
		NecessaryThrill = new float[spawnList.Length];

		for (int d = 0; d < spawnList.Length; ++d)
			NecessaryThrill[d] = spawnList[d].NecessaryThrill;

		SetDisasterLV(CurrentDisasterLV);
		ThirillBarUpdate();
	}

	public void AddThrill(float addThrill)
	{
		// Thrill is ignored at the max level, during the tutorial and while the deer is dead.
		if (CurrentDisasterLV == maxLevel) return;

		if (TutorialManager.Instance.IsPlayingTutorial) return;
		if (DeeeerManager.CurrentSTATEValue == DSTATE.Dead) return;

		// Punches the back image's scale, then forces it back to one so repeated punches cannot
		// leave it resized.
		DisasterLVImage_Back.transform.DOPunchScale(Vector3.one * 0.7f, 0.1f, 1, 0).OnComplete(() =>
		{
			DisasterLVImage_Back.transform.localScale = Vector3.one;
		});

		CurrentThrill += addThrill;

		if (DisasterLVUpCheck())
			DisasterLVUp();

		ThirillBarUpdate();
	}

	private void ThirillBarUpdate()
	{
		// At the max level the bar keeps the empty fill set in SetDisasterLVOnly.
		if (CurrentDisasterLV == maxLevel) return;

		float minNecessaryThrill = 0.0f;

		if (CurrentDisasterLV > 0)
			minNecessaryThrill = NecessaryThrill[(int)CurrentDisasterLV - 1];

		// With thresholds 10 and 30 at level D and a thrill of 20, this gives (20 − 10) / (30 −
		// 10) = 0.5. Front2 fills to 0.5 and Front to 0.45, just behind it.
		float thrill = (CurrentThrill - minNecessaryThrill) / (NecessaryThrill[(int)CurrentDisasterLV] - minNecessaryThrill);
		DisasterLVImage_Front.fillAmount = thrill - .05f;
		DisasterLVImage_Front2.fillAmount = thrill;
	}

	private bool DisasterLVUpCheck()
	{
		if (CurrentThrill < NecessaryThrill[(int)CurrentDisasterLV]) return false;
		if (CurrentDisasterLV >= maxLevel) return false;

		return true;
	}

	private void DisasterLVUp()
	{
		int lv = 0;
		// Takes the last threshold reached, so one large gain can skip levels. With thresholds 10,
		// 30, 60 and a thrill of 65, lv becomes 3 (B).
		for (int i = 0; i < NecessaryThrill.Length - 1; ++i)
		{
			if (CurrentThrill >= NecessaryThrill[i])
				lv = i + 1;
		}

		if (lv > (int)maxLevel)
			lv = (int)maxLevel;

		DisasterLevel disasterLV = (DisasterLevel)System.Enum.ToObject(typeof(DisasterLevel), lv);
		this.SetDisasterLV(disasterLV);
	}

	public void SetDisasterLV(DisasterLevel disasterLV)
	{
		// SetDisasterLVOnly applies the level without playing the city timeline.
		this.SetDisasterLVOnly(disasterLV);

		CityTimelineManager.Instance.PlayTimeline(CurrentDisasterLV);
	}

	public void SetDisasterLVOnly(DisasterLevel disasterLV)
	{
		CurrentDisasterLV = disasterLV;
		SetLVSprite(disasterLV);

		if (EraManager.CurrentEra == EraType.Normal)
			SetTime(disasterLV);

		// Records reaching B in a static flag on SaveKeyUtility.
		if (disasterLV == DisasterLevel.B)
			SaveKeyUtility.IsReachedLV_B = true;

		// The save key depends on the era. Both fills are emptied, and ThirillBarUpdate then
		// leaves them untouched at this level.
		if (disasterLV == maxLevel)
		{
			if (EraManager.CurrentEra == EraType.Normal)
				SaveDataManager.Instance.Save(SaveKeyUtility.ReachedLV_A, true);
			else if (EraManager.CurrentEra == EraType.Future)
				SaveDataManager.Instance.Save(SaveKeyUtility.ReachedLV_A_Future, true);

			DisasterLVImage_Front.fillAmount = 0;
			DisasterLVImage_Front2.fillAmount = 0;
		}
	}

	void SetTime(DisasterLevel disasterLV)
	{
		int hour;

		if (EraManager.CurrentEra == EraType.Normal)
			hour = ScriptableObjectManager.EnemyData.EnemySpawnList[(int)disasterLV].Hour;
		else
			hour = ScriptableObjectManager.EnemyData.EnemySpawnList_Future[(int)disasterLV].Hour;

		TimeManager.ChangeTime(hour, 0);
	}

	private void SetLVSprite(DisasterLevel disasterLevel)
	{
		DisasterLVImage_Front.sprite = null;
		DisasterLVImage_Front.sprite = AlphabetSprites[(int)disasterLevel];

		DisasterLVImage_Front2.sprite = null;
		DisasterLVImage_Front2.sprite = AlphabetSprites[(int)disasterLevel];

		DisasterLVImage_Back.sprite = null;
		DisasterLVImage_Back.sprite = AlphabetSprites[(int)disasterLevel];
	}
}
