/*
 * Shows the scene's DEnemyChecker RemainTime as text with one decimal, e.g. 12.34 becomes
 * "BGM:12.3"; with no checker found at Start, the component destroys itself.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(TextMeshProUGUI))]
public class BGMVolumeTimeUI : UpdateFromEx
{
    TextMeshProUGUI _TEXT;
    TextMeshProUGUI TEXT
    {
        get
        {
            if (!_TEXT) _TEXT = GetComponent<TextMeshProUGUI>();
            return _TEXT;
        }
    }

    DEnemyChecker dEnemyChecker;

    void Start()
    {
        dEnemyChecker = FindObjectOfType<DEnemyChecker>();
        if (!dEnemyChecker) Destroy(this);
    }

    public override void UpdateMe()
    {
        TEXT.text = "BGM:" + dEnemyChecker.RemainTime.ToString("f1");
    }
}
