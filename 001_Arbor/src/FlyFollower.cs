/*
 * In FixedUpdate this object moves toward target only while it is farther away than distance. With
 * speed 100 and a 0.02 s step the factor is 2, which Lerp clamps to 1, so it jumps to the target.
 */
using UnityEngine;
/// <summary>
///     空飛ぶ時の足を足指定のパーティクルエフェクトの位置にLerpで慣性付きで追尾させる
/// </summary>
public class FlyFollower : MonoBehaviour
{
    [SerializeField] Transform        target;
    [SerializeField] float            speed    = 100f;
    [SerializeField] float            distance = 2f;

    private void FixedUpdate()
    {
        if (Vector3.Distance(transform.position, target.position) > distance)
        {
            transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * speed);
        }
    }
}
