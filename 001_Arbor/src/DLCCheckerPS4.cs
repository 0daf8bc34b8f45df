/*
 * Inherits the base DLC checks unchanged and holds one key string per entry.
 */
using UnityEngine;
using Steamworks;

public class DLCCheckerPS4 : DLCCheckerBase
{
    
    string[] entitlementKey = new[]
    {
        "" ,                                // Base
        "ENTITLEMENT_KEY_PLACEHOLDER"       // Hoshizora_DLC
    };
}
