using UnityEngine;
using Steamworks;

public class DLCCheckerBase
{
    // placeholder for the Steam app id of the DLC
    private const uint DlcAppIdPlaceholder = 0u;

    public virtual void Initialize()
    {
        // do nothing
    }

    public virtual void Update()
    {
        // do nothing
    }

    /// <summary>
    /// idx is ignored here, so every index checks the same Steam DLC app id.
    /// </summary>
    public virtual bool CheckDLC(int idx)
    {
        return SteamApps.BIsDlcInstalled(new AppId_t(DlcAppIdPlaceholder));
    }

    public virtual void GoToStore()
    {
        Debug.Log("GoToStore");
        SteamFriends.ActivateGameOverlayToStore(new AppId_t(DlcAppIdPlaceholder), EOverlayToStoreFlag.k_EOverlayToStoreFlag_AddToCartAndShow);
    }
}
