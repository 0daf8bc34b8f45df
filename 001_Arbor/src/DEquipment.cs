/*
 * Base class for equipment. Start applies the inspector's IsEquipped value by calling OnEquip or
 * OnUnequip, which also show or hide the object. Use_Start and Use_Finish keep track of IsUsing.
 * Subclasses override these virtual hooks.
 */
using UnityEngine;

public class DEquipment : UpdateFromExSerialized, IGrabbable
{
    public bool IsEquipped;
    [HideInInspector]
    public bool IsUsing;

    private void Awake()
    {
        order = 2;
    }

    public void Start()
    {
        if (!IsEquipped)
        {
            OnUnequip();
        }
        else
        {
            OnEquip();
        }
    }

    public virtual void OnEquip()
    {
        IsEquipped = true;
        gameObject.SetActive(true);
    }

    public virtual void OnUnequip()
    {
        IsEquipped = false;
        // An unequipped item's GameObject is deactivated, so its components stop running until
        // OnEquip turns it back on.
        gameObject.SetActive(false);
    }

    public virtual void Use_Start()
    {
        IsUsing = true;
    }

    public virtual void Use_Finish()
    {
        IsUsing = false;
    }
}
