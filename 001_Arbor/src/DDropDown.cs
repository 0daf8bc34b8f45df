/*
 * Pressed opens the button panel, and SetValue closes it again whatever index it receives.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
public class DDropDown : MonoBehaviour
{
    [SerializeField] List<TextMeshProUGUI> labels;
    [SerializeField] GameObject           buttonPanrent;
    public void Pressed() => buttonPanrent.SetActive(true);
    public void SetValue(int index) => buttonPanrent.SetActive(false);
}
