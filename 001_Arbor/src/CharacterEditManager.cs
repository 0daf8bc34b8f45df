/*
 * Finish saves the edited character, sets the character-edit-done flag and then loads the city
 * scene.
 */
using UnityEngine;

/// <summary>
/// キャラエディットシーンの完了ボタン。
/// 作ったYouを保存して、キャラエディット済みにしてから街へ。
/// </summary>
public class CharacterEditManager : MonoBehaviour
{
    [SerializeField] CharacterCustomController ccc;

    public void Finish()
    {
        YouManager.SaveYou(ccc);
        SaveDataManager.Instance.Save(SaveKeyUtility.DoneCharaEdit, true);
        SceneChanger.Load(SceneName.City);
    }
}
