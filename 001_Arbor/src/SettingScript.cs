/*
 * Serialized description of one settings control: which kind of input it uses and the toggle,
 * slider or list of text options that back it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingScript : MonoBehaviour
{
    /// <summary>
    /// Inside this class, this nested enum hides the outer SettingType used by other settings code.
    /// </summary>
    enum SettingType
    {
        Toggle,
        Slider,
        TextList
    }

    [SerializeField]
    private SettingType settingType;

    [SerializeField]
    private Toggle toggle;
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private List<string> textList;


    public void Update_Setting()
    {
    }
}
