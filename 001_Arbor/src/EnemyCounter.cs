/*
 * Each UpdateMe writes ENEMY: followed by the enemy manager's count into the TextMeshPro text,
 * which is looked up on first use and cached.
 */
using TMPro;
using UnityEngine;
[RequireComponent(typeof(TextMeshProUGUI))]
public class EnemyCounter : UpdateFromEx
{
    TextMeshProUGUI _TEXT;
    TextMeshProUGUI TEXT
    {
        get
        {
            if (!_TEXT) { _TEXT = GetComponent<TextMeshProUGUI>(); }
            return _TEXT;
        }
    }
    public override void UpdateMe()
    {
        TEXT.text = "ENEMY:" + EnemyManager.Instance.EnemyCount;
    }
}
