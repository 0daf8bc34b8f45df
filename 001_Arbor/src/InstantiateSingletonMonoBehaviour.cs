/*
 * Generic singleton base: Instance finds an existing T in the scene or else creates a GameObject
 * carrying a new T, while Awake registers the first instance, destroys later duplicates and keeps
 * the object across scene loads.
 */
using UnityEngine;

public class InstantiateSingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            //もしも InstanceがNULLであれば
            if (instance == null)
            {
                // FindObjectsでTypeOfを検索する
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    // 再度、nullであればnewする  // インスタンス作る時は、gameObjectを作りAddComponentする
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }//set
            }//if
            return instance;
        }//get
    }//instance

    /// <summary>
    /// 自分を破棄
    /// </summary>
    public void Awake()
    {
        // まだインスタンスがなければ自分を登録する
        if (instance == null)
        {
            instance = this as T;
        }
        //もし「自分」がこのインスタンスではないなら、
        if (this != instance)
        {
            // 破棄する
            Destroy(this.gameObject);
        }
        // シーンを跨いでもオブジェクトを削除しないようにする
        DontDestroyOnLoad(this.gameObject);
    }
}
