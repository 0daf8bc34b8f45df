/*
 * Lazy singleton like SingletonMonoBehaviour, on Odin's SerializedMonoBehaviour: the first Awake
 * registers, later Awakes keep it, and Instance searches the scene while unset.
 */
using Sirenix.OdinInspector;

/// <summary>
/// SingletonMonoBehaviour の Odin 版（Dictionary などをシリアライズするため）。
/// </summary>
public class SingletonSerializedMonoBehaviour<T> : SerializedMonoBehaviour where T : SerializedMonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // Awake より前に呼ばれたときや、Awake を隠した派生クラスでは探して登録する。
            if (instance == null) instance = (T)FindObjectOfType(typeof(T));
            // Unity's null check makes a destroyed instance read as null.
            return instance == null ? null : instance;
        }
    }

    public virtual void Awake()
    {
        if (instance == null)
        {
            instance = this as T;
        }
    }
}
