/*
 * Runs the enemy count editor panel and keeps count overrides keyed by disaster level and enemy
 * type. The overrides are loaded lazily from SaveDataManager and saved back on every assignment.
 * The panel shows a menu group or a contents group, one at a time. Opening it freezes the time
 * scale and closing it restores it. EnemyCountChanger reads overrides through Count and reports
 * edits through ValueChanged. Reset and ReloadData refresh the changers under the contents group.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyEditorManager : SingletonMonoBehaviour<EnemyEditorManager>
{
	private EnemyCountChanger[] enemyCountChangers;

	[SerializeField]
	private CanvasGroup CanvasGroup;

	[SerializeField]
	private SelectableButtonGroup EnemyEditorMenuGroup;

	[SerializeField]
	private SelectableButtonGroup EnemyEditorContentsGroup;

	[SerializeField]
	private GameObject editorCover;

	[SerializeField]
	private GameObject editorButtonCover;

	private Dictionary<DisasterEnemyStruct, int> _EnemyCountDictionary;

	/// <summary>
	/// The getter loads on first use and defaults to an empty dictionary. The setter saves on each
	/// assignment, which is why ValueChanged assigns the dictionary back after changing it.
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
			if (EnemyEditorManager.Instance)
			{
				if (!EnemyEditorManager.Instance.EnemyEditorMenuGroup.IsOpen)
				{
					return EnemyEditorManager.Instance.EnemyEditorContentsGroup.IsOpen;
				}
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Always opens on the menu group, with the editor cover shown and the button cover hidden.
	/// </summary>
	public void PanelOpen()
	{
		SetActiveCanvasGroup(true);
		EnemyEditorContentsGroup.SetActive(false);
		EnemyEditorMenuGroup.SetActive(true);
		TimeScaleManager.ToZero();
		editorCover.SetActive(true);
		editorButtonCover.SetActive(false);
	}

	public void PanelClose()
	{
		SetActiveCanvasGroup(false);
		EnemyEditorMenuGroup.SetActive(false);
		EnemyEditorContentsGroup.SetActive(false);
		TimeScaleManager.ToOne();
	}

	/// <summary>
	/// Switches only when the other group is open. A request for the view already showing does
	/// nothing.
	/// </summary>
	public void ChangeSettings(bool isContents)
	{
		if (isContents)
		{
			if (EnemyEditorMenuGroup.IsOpen)
			{
				EnemyEditorMenuGroup.SetActive(false);
				EnemyEditorContentsGroup.SetActive(true);
				editorCover.SetActive(false);
				editorButtonCover.SetActive(true);
			}
		}
		else if (EnemyEditorContentsGroup.IsOpen)
		{
			EnemyEditorContentsGroup.SetActive(false);
			EnemyEditorMenuGroup.SetActive(true);
			editorCover.SetActive(true);
			editorButtonCover.SetActive(false);
		}
	}

	/// <summary>
	/// Returns the stored override when one exists, otherwise the count passed in. For example,
	/// table 3 with a saved 5 gives 5.
	/// </summary>
	public int Count(int count, DisasterLevel disasterLevel, EnemyType enemyType)
	{
		DisasterEnemyStruct key = default(DisasterEnemyStruct);
		key.disasterLevel = disasterLevel;
		key.enemyType = enemyType;
		if (EnemyCountDictionary.ContainsKey(key))
		{
			count = EnemyCountDictionary[key];
		}
		return count;
	}

	/// <summary>
	/// Removing before Add replaces any existing entry, where Add alone would throw on a duplicate
	/// key.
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
	/// Saves an empty dictionary, so each changer falls back to its table count. The changers are
	/// collected once on first use and then reused.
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
	/// Assigns the field directly, so this reread does not trigger another save.
	/// </summary>
	public void ReloadData()
	{
		_EnemyCountDictionary = SaveDataManager.Instance.Load(SaveKeyUtility.EnemyCountDictionary, new Dictionary<DisasterEnemyStruct, int>());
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
			return;
		}
		CanvasGroup.gameObject.SetActive(false);
		CanvasGroup.alpha = 0f;
		CanvasGroup.interactable = false;
		CanvasGroup.blocksRaycasts = false;
	}
}
