/*
 * Keeps a UI Dropdown in sync with the controller type held by ControllerManager. While enabled,
 * the dropdown is registered in the manager's ControllerDropDowns list and shows the current type.
 * A user pick goes through Change to the manager. ChangeCTRL relabels and reselects the dropdown
 * one frame later, in a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using InControl;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Dropdown))]
public class ControllerDropDown : SerializedMonoBehaviour
{
    [SerializeField]
    private Dictionary<CTRLType, Text> CTRLTexts;

    private void OnEnable()
    {
        // Skipped when no manager exists yet, so the dropdown is then neither registered nor
        // refreshed.
        if (ControllerManager.Instance)
        {
            ControllerManager.Instance.ControllerDropDowns.Add(this);
            ChangeCTRL(ControllerManager.Instance.CurrentCTRL);
        }
    }

    private void OnDisable()
    {
        if (ControllerManager.Instance)
        {
            ControllerManager.Instance.ControllerDropDowns.Remove(this);
        }
    }

    public void Change(int index)
    {
        ControllerManager.Instance.ChangeCTRL((CTRLType)index);
    }

    public void ChangeCTRL(CTRLType ctrl)
    {
        StartCoroutine(WaitChangeCTRL(ctrl));
    }

    IEnumerator WaitChangeCTRL(CTRLType ctrl)
    {
        yield return null;

        var dropdown = GetComponent<Dropdown>();

        for (int i = 0; i < dropdown.options.Count; i++)
        {
            // Option index i is cast to CTRLType, so options must follow the enum's order, and
            // CTRLTexts needs a key for every index or the lookup throws.
            dropdown.options[i].text = CTRLTexts[(CTRLType)i].text;
        }

        dropdown.captionText.text = CTRLTexts[ctrl].text;

        Debug.Log("ControllerDropDown " + ctrl);

        GetComponent<Dropdown>().value = (int)ctrl;
    }
}
