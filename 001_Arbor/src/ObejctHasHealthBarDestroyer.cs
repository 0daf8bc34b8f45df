/*
 * Health object that also deactivates a list of extra objects when it is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// オブジェクトを破壊する。
/// </summary>
public class ObejctHasHealthBarDestroyer : ObjectHasHealthBar
{
    /// <summary>
    /// 壊したら無効になるオブジェクト
    /// </summary>
    [SerializeField]
    private List<GameObject> ExplodeObjects = default;

    public override void Destroy()
    {
        // The base destruction, including the explosion request, runs before the listed objects
        // are deactivated.
        base.Destroy();

        foreach (var item in ExplodeObjects)
        {
            item.SetActive(false);
        }
    }
}
