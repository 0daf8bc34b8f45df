using DG.Tweening;
using UnityEngine;

/// <summary>
/// ムービーン位置補正。
/// </summary>
public class MoveenWarp : UpdateFromEx
{
    /// <summary>
    /// ワープさせる距離。
    /// </summary>
    [SerializeField]
    private float warpStartDistance = 2f;

    /// <summary>
    /// 移動を完了するまでの時間。
    /// </summary>
    [SerializeField]
    private float warpTime = 1;

    /// <summary>
    /// 対象。
    /// </summary>
    [SerializeField]
    private Transform target = default;

    /// <summary>
    /// 親オブジェクトとの距離。
    /// </summary>
    private Vector3 buffer;

    private void Start()
    {
        // The offset from the target is taken once at start and kept through every warp.
        buffer = transform.position - target.transform.position;
    }

    /// <summary>
    /// 毎フレーム
    /// </summary>
    public override void UpdateMe()
    {
        // ムービーンが離れたらすっ飛ばす
        if (Vector3.Distance(target.position, this.transform.position) > warpStartDistance)
        {
            // The object is placed at target plus offset straight away, and the tween holds it there.
            this.transform.DOMove(target.position + buffer, warpTime);
            this.transform.position = target.transform.position + buffer;
        }
    }
}
