/*
 * Singleton that counts remaining power sources. Start lights up the shared Building material:
 * white emission, full reflection intensity, Saru hidden. Each OFF call swaps the given renderers
 * to CableOFF and uses up one power. When the count reaches zero, the building goes dark,
 * reflections drop to zero and Saru is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerPlant : SingletonMonoBehaviour<PowerPlant>
{
    [SerializeField]
    private int powerCount = 3;

    [SerializeField]
    private Material CableOFF;

    [SerializeField]
    private Material Building;

    [SerializeField]
    private GameObject Saru;

    private void Start()
    {
        // Emission must be enabled on the material for the _EmissionColor changes to show.
        Building.EnableKeyword("_EMISSION");

        LightUp();
    }

    public void OFF(List<MeshRenderer> meshRenderers)
    {
        foreach (var item in meshRenderers)
        {
            item.material = CableOFF;
        }

        powerCount--;
        // With the default of 3, only the third call triggers; later calls push the count below
        // zero and never trigger again.
        if (powerCount == 0)
        {
            LightDown();
        }
    }

    void LightUp()
    {
        Building.SetColor("_EmissionColor", Color.white);
        RenderSettings.reflectionIntensity = 1f;

        Saru.SetActive(false);
    }

    void LightDown()
    {
        Building.SetColor("_EmissionColor", Color.black);
        RenderSettings.reflectionIntensity = 0;

        Saru.SetActive(true);
    }
}
