/*
 * Lets the Menu button skip the promotional video and go back to the City scene.
 */
using UnityEngine;
using UnityEngine.Video;

public class PVScript : MonoBehaviour
{
    [SerializeField]
    private VideoPlayer videoPlayer = default;

    private void Update()
    {
        if (InputUtility.GetButtonDown("Menu"))
        {
            videoPlayer.Stop();

            // ゾーンタイプをオープンワールドに戻す。
            SaveDataManager.Instance.Save(SaveKeyUtility.CurrentZoneType, ZoneType.Other);
            SceneChanger.Load("City");
        }
    }
}
