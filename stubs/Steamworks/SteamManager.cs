// Stand-in for the Steamworks.NET sample SteamManager: Steam is not initialised unless a test starts it.
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static bool Initialized { get; private set; }

    public static void InitializeForTest() { Initialized = true; }

    // Back to no Steam: not initialised, no achievements, no DLC, no store calls.
    public static void ResetForTest()
    {
        Initialized = false;
        SteamUserStats.Achievements.Clear();
        SteamUserStats.StoreCount = 0;
        SteamApps.Reset();
        SteamFriends.LastStoreAppId = default(AppId_t);
        SteamFriends.LastStoreFlag = EOverlayToStoreFlag.k_EOverlayToStoreFlag_None;
        SteamFriends.StoreOpenCount = 0;
    }
}
