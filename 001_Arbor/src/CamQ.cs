/*
 * Turns a list of camera effect components on or off together, as a high or low quality switch.
 */
using System.Collections.Generic;

public class CamQ : UpdateFromEx
{
    [UnityEngine.SerializeField]
    private List<UpdateFromEx> CamEffectList;

    private void OnClick_HighQ()
    {
        foreach (UpdateFromEx _effect in CamEffectList)
        {
            _effect.enabled = true;
        }
    }

    private void OnClick_Low()
    {
        foreach (UpdateFromEx _effect in CamEffectList)
        {
            _effect.enabled = false;
        }
    }
}
