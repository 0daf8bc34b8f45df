/*
 * Runs the enemy count editor panel used from the future era. It reads and writes its overrides
 * under the same save key as EnemyEditorManager. It opens on the menu group, freezes time while
 * open and restores it on close. Compared with EnemyEditorManager, it has no cover objects and no
 * ReloadData, ChangeSettings switches unconditionally, and Count applies overrides only in the
 * Normal era.
 */
using System.Collections.Generic;
using UnityEngine;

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

	/// <summary>
	/// Loaded lazily with an empty default, and saved on every assignment.
	/// </summary>
	public Dictionary<DisasterEnemyStruct, int> EnemyCountDictionary
	{
		get
		{
			if (_EnemyCountDictionary == null)
			{
				print("EnemyCountDictionary初期化");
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

	/// <summary>
	/// True while either group is open. False when no instance exists.
	/// </summary>
	public static bool IsOpen
	{
		get
		{
			if (EnemyEditorManagerFuture.Instance)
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
		SetActiveCanvasGroup(true);
		EnemyEditorContentsGroup.SetActive(false);
		EnemyEditorMenuGroup.SetActive(true);
		TimeScaleManager.ToZero();
	}

	public void PanelClose()
	{
		SetActiveCanvasGroup(false);
		EnemyEditorMenuGroup.SetActive(false);
		EnemyEditorContentsGroup.SetActive(false);
		TimeScaleManager.ToOne();
	}

	/// <summary>
	/// Swaps views without checking which group is currently open.
	/// </summary>
	public void ChangeSettings(bool isContents)
	{
		if (isContents)
		{
			EnemyEditorMenuGroup.SetActive(false);
			EnemyEditorContentsGroup.SetActive(true);
		}
		else
		{
			EnemyEditorContentsGroup.SetActive(false);
			EnemyEditorMenuGroup.SetActive(true);
		}
	}

	/// <summary>
	/// Outside the Normal era the count passed in is returned unchanged. For example, table 3 with
	/// a saved 5 gives 3 there and 5 in Normal.
	/// </summary>
	public int Count(int count, DisasterLevel disasterLevel, EnemyType enemyType)
	{
		if (EraManager.CurrentEra == EraType.Normal)
		{
			DisasterEnemyStruct key = default(DisasterEnemyStruct);
			key.disasterLevel = disasterLevel;
			key.enemyType = enemyType;
			if (EnemyCountDictionary.ContainsKey(key))
			{
				count = EnemyCountDictionary[key];
			}
		}
		return count;
	}

	/// <summary>
	/// Replaces any existing entry, then assigns the dictionary back so the setter saves it.
	/// </summary>
	public void ValueChanged(DisasterLevel disasterLevel, EnemyType enemyType, int count)
	{
		Dictionary<DisasterEnemyStruct, int> dictionary = EnemyCountDictionary;
		DisasterEnemyStruct key = default(DisasterEnemyStruct);
		key.disasterLevel = disasterLevel;
		key.enemyType = enemyType;
		if (dictionary.ContainsKey(key))
		{
			dictionary.Remove(key);
		}
		dictionary.Add(key, count);
		EnemyCountDictionary = dictionary;
	}

	/// <summary>
	/// Saves an empty dictionary and refreshes the changers, which are collected once on first use.
	/// </summary>
	public void Reset()
	{
		print("リセット");
		EnemyCountDictionary = new Dictionary<DisasterEnemyStruct, int>();
		if (enemyCountChangers == null)
		{
			enemyCountChangers = EnemyEditorContentsGroup.transform.GetComponentsInChildren<EnemyCountChanger>();
		}
		foreach (EnemyCountChanger enemyCountChanger in enemyCountChangers)
		{
			enemyCountChanger.Setup();
		}
	}

	/// <summary>
	/// Toggles the object along with alpha, interactivity and raycast blocking together.
	/// </summary>
	private void SetActiveCanvasGroup(bool isOpen)
	{
		if (isOpen)
		{
			CanvasGroup.gameObject.SetActive(true);
			CanvasGroup.alpha = 1f;
			CanvasGroup.interactable = true;
			CanvasGroup.blocksRaycasts = true;
		}
		else
		{
			CanvasGroup.gameObject.SetActive(false);
			CanvasGroup.alpha = 0f;
			CanvasGroup.interactable = false;
			CanvasGroup.blocksRaycasts = false;
		}
	}
}
