/*
 * Switches the scene between day and night by swapping which of two light objects is active and
 * setting the emissive color on each listed building material. isNight holds the current state for
 * the toggle overload.
 */
using UnityEngine;

public class CityNight : UpdateFromEx
{
    [SerializeField] Material[] BuildingMaterials;
    [SerializeField] Color dayEmissiveColor;
    [SerializeField] Color nightEmissiveColor;
    [SerializeField] Camera skyCam;
    [SerializeField] Color daySkyColor;
    [SerializeField] Color nightSkyColor;
    [SerializeField] GameObject dayLight;
    [SerializeField] GameObject nightLight;
    bool isNight;

    void Start()
    {

    }


    /// <summary>
    /// Flips the current state.
    /// </summary>
    public void ChangeNight()
    {
        ChangeNight(!isNight);
    }
    public void ChangeNight(bool b)
    {
        isNight = b;
        if (isNight)
        {
            dayLight.SetActive(false);
            nightLight.SetActive(true);
            foreach (Material m in BuildingMaterials)
            {
                m.SetColor("_Emissive_Color", nightEmissiveColor);
            }
        }
        else
        {
            dayLight.SetActive(true);
            nightLight.SetActive(false);
            foreach (Material m in BuildingMaterials)
            {
                m.SetColor("_Emissive_Color", dayEmissiveColor);
            }
        }
    }

    /// <summary>
    /// Setting the day colors on quit leaves the material assets in their day state after play
    /// ends.
    /// </summary>
    private void OnApplicationQuit()
    {
        ChangeNight(false);
    }
}
