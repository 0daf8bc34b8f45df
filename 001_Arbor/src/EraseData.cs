/*
 * Deletes the save file, all PlayerPrefs and the achievement and You data, saves the settings
 * again, then loads the title scene; the instance method lets UI events call it.
 */
using UnityEngine;
public class EraseData : MonoBehaviour
{
    public static void StaticEraseDataAll()
    {
        print("セーブデータ全部消す。");
        SaveDataManager.Instance.DeleteFile();
        PlayerPrefs.DeleteAll();
        SteamAchievements             .DeleteData();
        YouManager                    .DeleteData();
        SettingsManager.Save();
        SceneChanger.Load(SceneName.Title);
    }

    public void EraseDataAll()
    {
        StaticEraseDataAll();
    }
}
