/*
 * Serializable wrapper around a scene name that converts to and from string without a cast.
 */
using UnityEngine;

/// <summary>
/// シーン切り替え用のセレクター。
/// </summary>
[System.Serializable]
public class SceneObject
{ 
    /// <summary>
    /// シーン名
    /// </summary>
    [SerializeField]
    private string m_SceneName = default;

    public static implicit operator string(SceneObject sceneObject)
    {
        // Converting a null SceneObject throws NullReferenceException, because the field is read
        // directly.
        return sceneObject.m_SceneName;
    }

    // 暗黙的な変換
    public static implicit operator SceneObject(string sceneName)
    {
        return new SceneObject { m_SceneName = sceneName };
    }
}
