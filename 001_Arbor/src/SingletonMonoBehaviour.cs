using UnityEngine;

/// <summary>
/// シングルトンの基底。最初に Awake したものを Instance に登録する。
/// Instance is the live instance, or null when none exists.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // Awake より前に呼ばれたときや、Awake を隠した派生クラスでは探して登録する。
            if (instance == null) instance = (T)FindObjectOfType(typeof(T));
            return instance == null ? null : instance;
        }
    }

    /// <summary>
    /// Awake をオーバーライドする場合は base.Awake() を呼ぶ。
    /// </summary>
    public virtual void Awake()
    {
        // まだ登録がなければ自分を登録する。重複の扱いは派生クラスに任せる。
        if (instance == null)
        {
            instance = this as T;
        }
    }
}
