/*
 * Swaps Unity's built-in gravity for a per-object acceleration, localGravity, added to the
 * Rigidbody on every FixedUpdateMe call.
 */
using UnityEngine;

/// <summary>
/// 無重力空間が実装されているマップでそれぞれのオブジェクトが持つクラス
/// </summary>
public class GravityController : UpdateFromEx
{
    /// <summary>
    /// Defaults to zero, which leaves the object floating.
    /// </summary>
    public Vector3 localGravity = new Vector3(0.0f, 0.0f, 0.0f);

    private Rigidbody rb;

    void Awake()
    {
        order = 2;
    }

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.useGravity = false;
    }

    public override void FixedUpdateMe()
    {
        setLocalGravity();
    }

    private void setLocalGravity()
    {
        rb.AddForce(localGravity, ForceMode.Acceleration);
    }
}
