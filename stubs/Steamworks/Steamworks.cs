// Stand-in for Steamworks.NET: achievements kept in memory, DLC not owned unless a test says so, store overlay calls recorded.
using System.Collections.Generic;

namespace Steamworks
{
    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint value) { m_AppId = value; }

        public override string ToString() { return m_AppId.ToString(); }
    }

    public enum EOverlayToStoreFlag
    {
        k_EOverlayToStoreFlag_None = 0,
        k_EOverlayToStoreFlag_AddToCartAndShow = 2,
    }

    public static class SteamUserStats
    {
        // Every achievement set so far; StoreStats counts the uploads.
        public static readonly HashSet<string> Achievements = new HashSet<string>();
        public static int StoreCount;

        public static bool SetAchievement(string pchName)
        {
            Achievements.Add(pchName);
            return true;
        }

        public static bool StoreStats()
        {
            StoreCount++;
            return true;
        }
    }

    public static class SteamApps
    {
        static readonly HashSet<AppId_t> owned = new HashSet<AppId_t>();

        public static bool BIsDlcInstalled(AppId_t appID) { return owned.Contains(appID); }

        // Only a test grants ownership.
        public static void SetDlcOwnedForTest(AppId_t appID, bool isOwned)
        {
            if (isOwned) owned.Add(appID); else owned.Remove(appID);
        }

        internal static void Reset() { owned.Clear(); }
    }

    public static class SteamFriends
    {
        // The last store page opened through the overlay, and how many times it was opened.
        public static AppId_t LastStoreAppId;
        public static EOverlayToStoreFlag LastStoreFlag;
        public static int StoreOpenCount;

        public static void ActivateGameOverlayToStore(AppId_t nAppID, EOverlayToStoreFlag eFlag)
        {
            LastStoreAppId = nAppID;
            LastStoreFlag = eFlag;
            StoreOpenCount++;
        }

        public static string GetPersonaName() { return "Player"; }
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID() { return default(AppId_t); }
    }
}
