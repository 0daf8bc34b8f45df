using UnityEngine;

/// <summary>
/// レーザーサイトとして利用できるやつ。
/// </summary>
[ExecuteInEditMode]
public class LaserSight : UpdateFromEx
{
    /// <summary>
    /// レーザーの起点。
    /// </summary>
    [SerializeField]
    public Transform startTransform;

    /// <summary>
    /// レーザーが刺さっているかわかる球。
    /// </summary>
    [SerializeField]
    public Transform hitPointSphere;

    /// <summary>
    /// レーザーの長さ。
    /// </summary>
    [SerializeField]
    private float maxDistance;

    /// <summary>
    /// ゲームビューの線を描く。
    /// </summary>
    [SerializeField]
    private LineRenderer lineRenderer = default;

    private Color color_Normal = new Color(1, 0, 0, 0.6f);
    private Color color_Hit = new Color(1, 1, 1, 0.6f);

    /// <summary>
    /// 無視するレイヤー。
    /// </summary>
    [SerializeField]
    public LayerMask IgnoreLayer;

    /// <summary>
    /// 当たり判定情報
    /// </summary>
    public RaycastHit Hit;

    /// <summary>
    /// ヒット判定
    /// </summary>
    public bool IsHit;

    /// <summary>
    /// 毎フレーム
    /// </summary>
    public override void UpdateMe()
    {
        // ゲームビューの線を描く処理
        lineRenderer.SetPosition(0, startTransform.localPosition);
        
        // 起動割合
        Vector3 forward = transform.forward;

        // 判定用Ray
        Ray ray = new Ray(transform.position, forward);
        // Inverting the mask makes the ray hit every layer except those listed in IgnoreLayer.
        var mask = ~(int)IgnoreLayer;

        // 当たっていたら
        if (Physics.Raycast(ray, out Hit, maxDistance,mask))
        {
            hitPointSphere.transform.position = Hit.point;
            // IsHit is true only when the hit object carries a DHitbox.
            IsHit = Hit.transform.GetComponent<DHitbox>();
        }
        else
        {
            IsHit = false;
            // With no hit the sphere sits at the full laser length along the local forward axis.
            hitPointSphere.transform.localPosition = Vector3.forward * maxDistance;
        }
        // The line end uses the sphere's local position, so the sphere and the start point must
        // share one parent for the line to match the ray.
        lineRenderer.SetPosition(1, hitPointSphere.transform.localPosition);
    }
}
