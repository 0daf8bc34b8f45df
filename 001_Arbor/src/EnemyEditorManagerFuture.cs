using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Editor for the future-era panels; shares the same save key and dictionary format as
/// EnemyEditorManager.
/// </summary>
public class EnemyEditorManagerFuture : SingletonMonoBehaviour<EnemyEditorManagerFuture>
{
	private EnemyCountChanger[] enemyCountChangers;

	[SerializeField]
	private CanvasGroup CanvasGroup;

	[SerializeField]
	private SelectableButtonGroup EnemyEditorMenuGroup;

	[SerializeField]
	private SelectableButtonGroup EnemyEditorContentsGroup;

	private Dictionary<DisasterEnemyStruct, int> _EnemyCountDictionary;

	public Dictionary<DisasterEnemyStruct, int> EnemyCountDictionary
	{
		get
		{
			if (_EnemyCountDictionary == null)
			{
				print("EnemyCountDictionary初期化");
				// Uses the same save key as EnemyEditorManager, so both managers read and write
				// one stored dictionary.
				_EnemyCountDictionary = SaveDataManager.Instance.Load(SaveKeyUtility.EnemyCountDictionary, new Dictionary<DisasterEnemyStruct, int>());
				if (_EnemyCountDictionary == null)
				{
					print("null ");
					_EnemyCountDictionary = new Dictionary<DisasterEnemyStruct, int>();
					if (_EnemyCountDictionary == null)
					{
						print("やっぱnull");
					}
				}
			}
			return _EnemyCountDictionary;
		}
		set
		{
			_EnemyCountDictionary = value;
			print("セーブ");
			SaveDataManager.Instance.Save(SaveKeyUtility.EnemyCountDictionary, _EnemyCountDictionary);
		}
	}

	public static bool IsOpen
	{
		get
		{
			if ((bool)EnemyEditorManagerFuture.Instance)
			{
				if (!EnemyEditorManagerFuture.Instance.EnemyEditorMenuGroup.IsOpen)
				{
					return EnemyEditorManagerFuture.Instance.EnemyEditorContentsGroup.IsOpen;
				}
				return true;
			}
			return false;
		}
	}

	public void PanelOpen()
	{
		SetActiveCanvasGroup(isOpen: true);
		EnemyEditorContentsGroup.SetActive(flag: false);
		EnemyEditorMenuGroup.SetActive(flag: true);
		TimeScaleManager.ToZero();
	}

	public void PanelClose()
	{
		SetActiveCanvasGroup(isOpen: false);
		EnemyEditorMenuGroup.SetActive(flag: false);
		EnemyEditorContentsGroup.SetActive(flag: false);
		TimeScaleManager.ToOne();
	}

	public void ChangeSettings(bool isContents)
	{
		// Unlike EnemyEditorManager, switching here does not check which group is currently open.
		if (isContents)
		{
			EnemyEditorMenuGroup.SetActive(flag: false);
			EnemyEditorContentsGroup.SetActive(flag: true);
		}
		else
		{
			EnemyEditorContentsGroup.SetActive(flag: false);
			EnemyEditorMenuGroup.SetActive(flag: true);
		}
	}

	public int Count(int count, DisasterLevel disasterLevel, EnemyType enemyType)
	{
		// Saved overrides apply only in the normal era; in other eras the given default is always
		// returned.
		if (EraManager.CurrentEra == EraType.Normal)
		{
			DisasterEnemyStruct disasterEnemyStruct = default(DisasterEnemyStruct);
			disasterEnemyStruct.disasterLevel = disasterLevel;
			disasterEnemyStruct.enemyType = enemyType;
			DisasterEnemyStruct key = disasterEnemyStruct;
			if (EnemyCountDictionary.ContainsKey(key))
			{
				count = EnemyCountDictionary[key];
			}
		}
		return count;
	}

	public void ValueChanged(DisasterLevel disasterLevel, EnemyType enemyType, int count)
	{
		Dictionary<DisasterEnemyStruct, int> dictionary = EnemyCountDictionary;
		DisasterEnemyStruct disasterEnemyStruct = default(DisasterEnemyStruct);
		disasterEnemyStruct.disasterLevel = disasterLevel;
		disasterEnemyStruct.enemyType = enemyType;
		DisasterEnemyStruct key = disasterEnemyStruct;
		if (dictionary.ContainsKey(key))
		{
			dictionary.Remove(key);
		}
		dictionary.Add(key, count);
		// Saving replaces the stored dictionary under the shared key.
		EnemyCountDictionary = dictionary;
	}

	public void Reset()
	{
		print("リセット");
		// The cleared dictionary is saved under the shared key, so this also clears counts shown
		// by EnemyEditorManager.
		EnemyCountDictionary = new Dictionary<DisasterEnemyStruct, int>();
		if (enemyCountChangers == null)
		{
			enemyCountChangers = EnemyEditorContentsGroup.transform.GetComponentsInChildren<EnemyCountChanger>();
		}
		EnemyCountChanger[] array = enemyCountChangers;
		foreach (EnemyCountChanger enemyCountChanger in array)
		{
			enemyCountChanger.Setup();
		}
	}

	private void SetActiveCanvasGroup(bool isOpen)
	{
		if (isOpen)
		{
			CanvasGroup.gameObject.SetActive(value: true);
			CanvasGroup.alpha = 1f;
			CanvasGroup.interactable = true;
			CanvasGroup.blocksRaycasts = true;
		}
		else
		{
			CanvasGroup.gameObject.SetActive(value: false);
			CanvasGroup.alpha = 0f;
			CanvasGroup.interactable = false;
			CanvasGroup.blocksRaycasts = false;
		}
	}
}
