using UnityEngine;

/// <summary>
/// UpdateManager から呼ばれる Update。有効な間だけ登録される。
/// Update の代わりに UpdateMe / FixedUpdateMe / LateUpdateMe をオーバーライドする。
/// </summary>
public class UpdateFromEx : MonoBehaviour
{
    /// <summary>
    /// 呼ばれる順番。小さいものから先に呼ばれる。
    /// </summary>
    public int order;

    public int UpdateOrder
    {
        get { return order; }
        set { order = value; }
    }

    public virtual void OnEnable()
    {
        UpdateManager.Add(this);
    }

    public virtual void OnDisable()
    {
        UpdateManager.Remove(this);
    }

    public virtual void UpdateMe() { }

    public virtual void FixedUpdateMe() { }

    public virtual void LateUpdateMe() { }
}
