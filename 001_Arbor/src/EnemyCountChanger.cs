/*
 * Binds one TMP input field to the spawn count of one enemy type at one disaster level. On enable
 * it shows the count from the current era's spawn table, replaced by any override held by
 * EnemyEditorManager. Edits are clamped, written back to the field, and passed to
 * EnemyEditorManager to save.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(TMP_InputField))]
public class EnemyCountChanger : MonoBehaviour
{
	[SerializeField]
	private DisasterLevel disasterLevel;

	[SerializeField]
	private EnemyType enemyType;

	private TMP_InputField _inputField;

	private TMP_InputField inputField
	{
		get
		{
			if (!_inputField)
			{
				_inputField = GetComponent<TMP_InputField>();
			}
			return _inputField;
		}
	}

	private void OnEnable()
	{
		Setup();
	}

	/// <summary>
	/// The Normal era reads EnemySpawnList, and every other era reads EnemySpawnList_Future.
	/// </summary>
	public void Setup()
	{
		int count;
		if (EraManager.CurrentEra == EraType.Normal)
		{
			count = ScriptableObjectManager.EnemyData.EnemySpawnList[(int)disasterLevel].EnemySpawnCount(enemyType);
		}
		else
		{
			count = ScriptableObjectManager.EnemyData.EnemySpawnList_Future[(int)disasterLevel].EnemySpawnCount(enemyType);
		}
		count = EnemyEditorManager.Instance.Count(count, disasterLevel, enemyType);
		SetValueText(count);
	}

	public void SetValueText(int count)
	{
		inputField.text = count.ToString();
	}

	/// <summary>
	/// The caps are Sheep 99, Car_Panda 50, Rabbit 20 and 10 for every other type. For Rabbit,
	/// "120" becomes 20, and any text that is not an integer, such as "abc", becomes 0.
	/// </summary>
	public void ValueChanged(string s)
	{
		int maxCount = 0;
		if (enemyType == EnemyType.Sheep)
		{
			maxCount = 99;
		}
		else if (enemyType == EnemyType.Car_Panda)
		{
			maxCount = 50;
		}
		else if (enemyType == EnemyType.Rabbit)
		{
			maxCount = 20;
		}
		else
		{
			maxCount = 10;
		}
		int result = 0;
		if (int.TryParse(s, out result))
		{
			result = Mathf.Clamp(result, 0, maxCount);
		}
		else
		{
			result = 0;
		}
		inputField.text = result.ToString();
		EnemyEditorManager.Instance.ValueChanged(disasterLevel, enemyType, result);
	}

	/// <summary>
	/// Clearing the current selection first makes Select take effect even when another control is
	/// selected.
	/// </summary>
	public void SelectInputField()
	{
		if (EventSystem.current.currentSelectedGameObject != null)
		{
			EventSystem.current.SetSelectedGameObject(null);
		}
		inputField.Select();
	}
}
