/*
 * Sets the current zone type from event zones the deer stays inside, and resets it to Other on
 * leaving any zone-tagged collider.
 */
using UnityEngine;

/// <summary>
/// 　 　∧＿∧
/// 　　（｡･ω･｡)つ━✫・*。
/// 　＼　⊃　　 　　　/＼
/// 　　 　しーＪ　　　＼／
///  DZoneCheckerクラス 
/// </summary>
public class DZoneChecker : UpdateFromEx
{
    void OnTriggerStay(Collider other)
    {
        if (other.tag != ConstantScriptable.Tag_Zone) return;

        //スペース時代でベッドがフィールド上に＋イベントゾーンのとき、アネリが移動しない
        //イベントゾーン上であぶない
        if (ZoneManager.CurrentZoneType != ZoneType.Other)
        {
            return;
        }

        var eventZone = other.GetComponent<EventZone>();
        if (!eventZone)
        {
            return;
        }
        
        // Zone entry only counts in Normal or Human state; in other states OnTriggerStay simply
        // tries again on later physics steps.
        if (DeeeerManager.StateEquals(DSTATE.Normal) || DeeeerManager.StateEquals(DSTATE.Human))
        {
            ZoneManager.CurrentZoneType = eventZone.zoneType;
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag != ConstantScriptable.Tag_Zone) return;
        ZoneManager.CurrentZoneType = ZoneType.Other;
    }


}
