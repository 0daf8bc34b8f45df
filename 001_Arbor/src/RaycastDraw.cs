using UnityEngine;

/// <summary>
/// シーカーを使ったソナー
/// </summary>
[ExecuteInEditMode]
public class RaycastDraw : UpdateFromEx
{
    /// <summary>
    /// レイの長さ
    /// </summary>
    [SerializeField]
    private float distance = default;
    /// <summary>
    /// The ray starts 1 unit ahead so it misses the caster's own collider.
    /// </summary>
    private float startDistance = 1f;

    /// <summary>
    /// 無視するレイヤー。
    /// </summary>
    [HideInInspector]
    public LayerMask IgnoreLayer;

    /// <summary>
    /// 当たり判定結果
    /// </summary>
    public RaycastHit Hit = default;

    private void Awake()
    {
        UpdateOrder = 4;
    }

    /// <summary>
    /// 当たっていたらtrue
    /// </summary>
    public bool RayCheck()
    {
        // 起動割合
        Vector3 forward = transform.forward;

        // 判定用Ray
        Ray ray = new Ray(transform.position + (forward * startDistance), forward);
        var mask = ~(int)IgnoreLayer;

        // Hit is kept in the public field for callers to read after this returns.
        return PhysicsExtentsion.RaycastAndDraw(ray, out Hit, distance, mask);
    }
}
