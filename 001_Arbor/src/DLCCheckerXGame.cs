/*
 * Inherits the base DLC checks unchanged and holds one store id string per entry.
 */
using UnityEngine;
using Steamworks;

public class DLCCheckerXGame : DLCCheckerBase
{
    string[] storeIds = new[]
    {
        "" ,                        // Base
        "STORE_ID_PLACEHOLDER"      // Hoshizora_DLC
    };
}
