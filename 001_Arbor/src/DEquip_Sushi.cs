/*
 * Gun equipment that shows a sushi body and an on-screen explode button while equipped. It keeps a
 * list of live SushiBomb objects that register through AddSushi and RemoveSushi. While the player
 * is in the Normal state, Down arrow or D-pad down explodes the bomb at the head of the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class DEquip_Sushi : DEquip_Gun
{
    [SerializeField] GameObject sushiBody;
    public LayerMask layerMask;
    bool isExplodeActive = false;

    public override void OnEquip()
    {
        sushiBody.SetActive(true);
        if(UIManager.Instance)
        {
            UIManager.Instance.SushiExplodeButton.SetActive(true);
        }
        base.OnEquip();
    }

    public override void OnUnequip()
    {
        sushiBody.SetActive(false);
        if (UIManager.Instance)
        {
            UIManager.Instance.SushiExplodeButton.SetActive(false);
        }
        base.OnUnequip();
    }

    public override void OnDisable()
    {
        if (UIManager.Instance)
        {
            UIManager.Instance.SushiExplodeButton.SetActive(false);
        }
        base.OnDisable();
    }
    /// <summary>
    /// Bombs are appended in the order they register, so index 0 is the oldest one still listed.
    /// </summary>
    private List<SushiBomb> SushiBombsList = new List<SushiBomb>();

    public override void UpdateMe()
    {
        // The base update runs first, even when this item is not equipped.
        base.UpdateMe();

        if (!IsEquipped)
        {
            return;
        }

        // The button is shown only in the Normal state and hidden in every other state, each
        // frame.
        isExplodeActive = DeeeerManager.CurrentSTATEValue == DSTATE.Normal;

        UIManager.Instance.SushiExplodeButton.SetActive(isExplodeActive);

        if (isExplodeActive)
        {
            if (InputUtility.GetKeyDown(KeyCode.DownArrow))
            {
                // Only one bomb goes off per press; pressing with no bombs listed does nothing.
                if (SushiBombsList.Count > 0)
                {
                    SushiBombsList[0].Explode();
                }
            }
        }
    }

    /// <summary>
    /// Duplicates are not checked, so adding the same bomb twice lists it twice.
    /// </summary>
    public void AddSushi(SushiBomb sushiBomb)
    {
        SushiBombsList.Add(sushiBomb);
    }

    public void RemoveSushi(SushiBomb sushiBomb)
    {
        // Remove takes out only the first match, so a bomb added twice stays listed once.
        if (SushiBombsList.Contains(sushiBomb))
        {
            SushiBombsList.Remove(sushiBomb);
        }
    }
}
