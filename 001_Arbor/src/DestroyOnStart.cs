/*
 * In Start, this makes sure the object has an ExploderOption, sets its cross-section UV to
 * (1,1,1,1) and passes the object to the exploder singleton, so it breaks apart as soon as it
 * starts.
 */
using Exploder.Utils;
using UnityEngine;
/// <summary>
///     ImpactをOffにして爆発させて破壊する（エフェクトから生まれたオブジェクト用）
/// </summary>
public class DestroyOnStart : UpdateFromEx
{
    void Start()
    {
        Exploder.ExploderOption exploderOption = GetComponent<Exploder.ExploderOption>();
        if (!exploderOption)
        {
            exploderOption = gameObject.AddComponent<Exploder.ExploderOption>();
        }
        exploderOption.CrossSectionUV = new Vector4(1, 1, 1, 1);
        ExploderSingleton.Instance.ExplodeObject(gameObject);

    }

}
