/*
 * Lets a rigidbody move for five seconds, then puts it to sleep and removes this component.
 */
using UnityEngine;

/// <summary>
/// 振動が収まると自ら眠りにつく
/// </summary>
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Collider))]
public class RigidbodySleep : UpdateFromEx
{
    private float counter = 0;

    /// <summary>
    /// 振動終了判断時間。
    /// </summary>
    private float remainTime = 5;
    /// <summary>
    /// ぶつかり判定削除時間。
    /// </summary>
    private float remainTime_collider = 10;

    public override void UpdateMe()
    {
        counter += Time.deltaTime;

        // 更新タイミング終了
        if (counter >= remainTime)
        {
            // Sleep only sets the body to rest; a later collision or force can wake it again.
            GetComponent<Rigidbody>().Sleep();
            // Destroy(this) removes only this component, so the counter stops and the GameObject
            // remains.
            Destroy(this);
        }
    }
}
