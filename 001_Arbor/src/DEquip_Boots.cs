/*
 * Shows the boots models that match the player's current state and skin while this equipment is
 * worn, and doubles animation speed. Each skin has its own map from DSTATE to a list of objects.
 * StateChanged looks up the map for currentSkin, hides whatever it showed last, and activates the
 * list for the given state. OnEquip and SkinChanged both go through StateChanged, and
 * HideLastActivated undoes it on unequip.
 */
using System.Collections.Generic;
using UnityEngine;


public class DEquip_Boots : DEquipment
{

    /// <summary>
    /// These per-skin maps are chosen in GetBoots; a state with no key shows no boots.
    /// </summary>
    public Dictionary<DSTATE, List<GameObject>> Boots = new Dictionary<DSTATE, List<GameObject>>();
    public Dictionary<DSTATE, List<GameObject>> Boots_Tiger = new Dictionary<DSTATE, List<GameObject>>();
    public Dictionary<DSTATE, List<GameObject>> Boots_Bear = new Dictionary<DSTATE, List<GameObject>>();
    public Dictionary<DSTATE, List<GameObject>> Boots_You = new Dictionary<DSTATE, List<GameObject>>();
    public Dictionary<DSTATE, List<GameObject>> Boots_Giraffe = new Dictionary<DSTATE, List<GameObject>>();

    /// <summary>
    /// Holds the objects switched on by the last StateChanged, so the next change or unequip turns
    /// exactly those off.
    /// </summary>
    private List<GameObject> LastActivatedBootsObjs = new List<GameObject>();

    private SkinType currentSkin;

    public override void OnEquip()
    {
        base.OnEquip();
        // This runs after base.OnEquip because StateChanged returns early unless IsEquipped.
        StateChanged(DeeeerManager.CurrentSTATEValue);

        if (!DeeeerManager.Instance)
            return;
        // The animal run animator value and the human animator speed both go to 2 here, and back
        // to 1 on unequip.
        DeeeerManager.Instance.HeadControllerScript.animal.runSpeed.animator = 2;
        DeeeerManager.Instance.Animator_Human.speed = 2;

    }

    public override void OnUnequip()
    {
        base.OnUnequip();
        HideLastActivated();

        if (!DeeeerManager.Instance)
            return;

        DeeeerManager.Instance.HeadControllerScript.animal.runSpeed.animator = 1;
        DeeeerManager.Instance.Animator_Human.speed = 1;
    }

    public void StateChanged(DSTATE dSTATE)
    {
        if (!IsEquipped)
        {
            return;
        }

        HideLastActivated();

        // GetBoots returns null for any skin without a case; then nothing is shown after the old
        // boots are hidden.
        Dictionary<DSTATE, List<GameObject>> dict = GetBoots(currentSkin);
        if (dict == null)
        {
            return;
        }

        if (dict.ContainsKey(dSTATE))
        {
            foreach (var obj in dict[dSTATE])
            {
                obj.SetActive(true);

                LastActivatedBootsObjs.Add(obj);
            }
        }
    }

    private void HideLastActivated()
    {
        if (LastActivatedBootsObjs.Count == 0)
        {
            return;
        }

        foreach (var bootsObj in LastActivatedBootsObjs)
        {
            bootsObj.SetActive(false);
        }

        LastActivatedBootsObjs.Clear();
    }

    public void SkinChanged(SkinType skin)
    {
        if (currentSkin == skin)
        {
            return;
        }
        // The skin is stored even while unequipped, so the next OnEquip uses it.
        currentSkin = skin;
        if (!IsEquipped)
        {
            return;
        }
        this.StateChanged(DeeeerManager.CurrentSTATEValue);
    }

    private Dictionary<DSTATE, List<GameObject>> GetBoots(SkinType skin)
    {
        switch (skin)
        {
            case SkinType.Deer:
                return Boots;
            case SkinType.Tiger:
                return Boots_Tiger;
            case SkinType.Bear:
                return Boots_Bear;
            case SkinType.You:
                return Boots_You;
            case SkinType.Giraffe:
                return Boots_Giraffe;
            default:
                return null;
        }
    }
}
