/*
 * Keeps the player's custom character, its setup and its IsFemale flag, in memory for the session.
 * Awake and ReloadData read both from save data when the CharacterCustom key exists, and otherwise
 * clear them to false and null. SaveYou writes both and refreshes the copy, while DeleteData
 * clears only the in-memory copy.
 */
using UnityEngine;
using AdvancedCustomizableSystem;

public class YouManager : SingletonMonoBehaviour<YouManager>
{
    public bool IsFemale;

    public CharacterCustomizationSetup YouSetup;

    public override void Awake()
    {
        base.Awake();
        // Only the setup key is checked; the female flag falls back to false if it is absent.
        if (SaveDataManager.Instance.KeyExists(SaveKeyUtility.CharacterCustom))
        {
            IsFemale = SaveDataManager.Instance.Load(SaveKeyUtility.CharacterCustom_IsFemale, false);
            YouSetup = SaveDataManager.Instance.Load(SaveKeyUtility.CharacterCustom, new CharacterCustomizationSetup());
        }
        else
        {
            Debug.Log("Youのデータがない！");
            IsFemale = false;
            // A null setup means there is no saved character, so readers of YouSetup must handle
            // null.
            YouSetup = null;
        }
    }

    public static void SaveYou(CharacterCustomController ccc)
    {
        SaveDataManager.Instance.Save(SaveKeyUtility.CharacterCustom_IsFemale, ccc.IsFemale);

        ccc.SaveToFile();
        // SaveYou is static and saves even when no YouManager exists; only refreshing the
        // in-memory copy needs one.
        if (YouManager.Instance)
        {
            YouManager.Instance.SetYou(ccc.CurrentCharacter.GetSetup(), ccc.IsFemale);
        }
    }

    public void SetYou(CharacterCustomizationSetup setup, bool isF)
    {
        YouSetup = setup;
        IsFemale = isF;
    }

    public static void DeleteData()
    {
        if (YouManager.Instance)
        {
            YouManager.Instance.IsFemale = false;
            YouManager.Instance.YouSetup = null;
        }
    }

    public static void ReloadData()
    {
        if (YouManager.Instance)
        {
            if (SaveDataManager.Instance && SaveDataManager.Instance.KeyExists(SaveKeyUtility.CharacterCustom))
            {
                YouManager.Instance.IsFemale = SaveDataManager.Instance.Load(SaveKeyUtility.CharacterCustom_IsFemale, false);
                YouManager.Instance.YouSetup = SaveDataManager.Instance.Load(SaveKeyUtility.CharacterCustom, new CharacterCustomizationSetup());
            }
            else
            {
                YouManager.Instance.IsFemale = false;
                YouManager.Instance.YouSetup = null;
            }
        }
    }
}
