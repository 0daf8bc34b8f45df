/*
 * Lock-on missile launcher. While in use, each object the ray sticks to that has a health bar or
 * an enemy hit box is locked into a free UI marker slot. On release, missiles fly at all locked
 * targets at once. Each marker RectTransform from the UI maps to its target collider, or to null,
 * and the markers follow their targets on screen. Fire is left empty, so the base timed firing
 * does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class DEquip_RocketPods : DEquip_Gun
{
    bool isFired = true;

    [SerializeField]
    private List<HomingMissile> Missiles;

    /// <summary>
    /// Maps each marker to its target; a null value is a free slot.
    /// </summary>
    private Dictionary<RectTransform, Collider> TargetDictionary;

    float firedTime;
    float coolTime = 2;

    private void Awake()
    {
        DicitionaryInit();
    }

    public override void UpdateMe()
    {
        if (IsUsing)
        {
            isFired = false;
            AddTargetCheck();
        }
        else
        {
            // If release comes within the cool time, isFired stays false and firing is retried
            // each frame until the cool time passes. For example, after firing at 10 s and
            // releasing at 11 s, the missiles leave just after 12 s.
            if (!isFired)
                FireMissle();
        }
        UpdateMarks();

    }


    private void AddTargetCheck()
    {
        GameObject stickObj = RayCTRL.StickObj();
        if (stickObj)
        {
            Collider collider = stickObj.GetComponent<Collider>();
            if (!collider || DictionaryContainsOrMax(collider))
                return;

            if (stickObj.GetComponent<ObjectHasHealthBar>() || stickObj.GetComponent<EnemyHitBox>())
            {
                SoundManager.PlaySound(25);
                DicitionaryAdd(collider);
            }
        }
    }

    /// <summary>
    /// Returns true when col is already locked or no slot is free; an empty dictionary counts as
    /// full.
    /// </summary>
    private bool DictionaryContainsOrMax(Collider col)
    {
        bool isMax = true;
        foreach (var item in TargetDictionary)
        {
            if (!item.Value)
                isMax = false;
            if (col == item.Value)
                return true;
        }
        return isMax;
    }

    private void DicitionaryAdd(Collider col)
    {
        RectTransform target = null;
        foreach (var item in TargetDictionary)
        {
            if (!item.Value)
            {
                target = item.Key;
                break;
            }
        }

        if (target)
        {
            TargetDictionary[target] = col;
            target.gameObject.SetActive(true);
        }
    }

    private void DicitionaryInit()
    {
        TargetDictionary = new Dictionary<RectTransform, Collider>();

        foreach (RectTransform item in UIManager.Instance.MissileTargetParent)
        {
            TargetDictionary.Add(item, null);
        }
    }

    private void UpdateMarks()
    {
        foreach(var item in TargetDictionary)
        {
            // Markers show only while in use and locked onto a target.
            item.Key.gameObject.SetActive(item.Value && IsUsing);
            if (item.Value)
            {
                Vector3 pos = RectTransformUtility.WorldToScreenPoint(Camera.main, item.Value.bounds.center);

                item.Key.position = pos;
            }
        }
    }

    private void FireMissle()
    {
        if (Time.time - firedTime < coolTime)
            return;

        firedTime = Time.time;
        isFired = true;

        int i = 0;
        foreach (var item in TargetDictionary)
        {
            if (item.Value)
            {
                // Missiles are taken in order, one per locked target.
                Missiles[i].Fire(item.Value);
                i++;
            }
        }
        FireFXOnly();
        // Rebuilding the dictionary clears all locks for the next volley.
        DicitionaryInit();
        DeeeerManager.Instance.DEquipCheckerScript.Fire_Spine();
    }

    public override void Fire()
    {

    }

}
