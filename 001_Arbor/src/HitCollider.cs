/*
 * Turns the object's CapsuleCollider on as a trigger, or off, fetching the collider on first use.
 * In the editor, the enabled capsule is drawn as a translucent red gizmo.
 */
using UnityEngine;

/// <summary>
/// Kind of a hit collider; no kind is told apart yet.
/// </summary>
public enum HitType
{
}

/// <summary>
///     攻撃の当たり判定遅延を実装するために必要なComponent
/// </summary>
[RequireComponent(typeof(CapsuleCollider))]
public class HitCollider : UpdateFromEx
{
    public           HitType      hitType;
    private          CapsuleCollider    capsuleCollider;
    public virtual void Disable()
    {
        if (capsuleCollider == null)
        {
            capsuleCollider = GetComponent<CapsuleCollider>();
        }
        capsuleCollider.enabled = false;
    }
    public virtual void Enable()
    {
        if (capsuleCollider == null)
        {
            capsuleCollider = GetComponent<CapsuleCollider>();
        }
        capsuleCollider.enabled = true;
        // Every Enable forces trigger mode, so a collider set as solid in the Inspector becomes a
        // trigger once enabled.
        capsuleCollider.isTrigger = true;
    }
    void OnDrawGizmos()
    {
        // The field is set only by Enable or Disable, so nothing is drawn before one of them has
        // run.
        if (capsuleCollider && capsuleCollider.enabled)
        {
            // Each center component is scaled by the lossy scale and laid along its own axis; for
            // example, center (0,1,0) with Y scale 2 gives 2 units along transform.up.
            var Pos = transform.right * (capsuleCollider.center.x * transform.lossyScale.x) +
                transform.up * (capsuleCollider.center.y * transform.lossyScale.y) +
                transform.forward * (capsuleCollider.center.z * transform.lossyScale.z);
            // Unity's capsule primitive is 1 wide and 2 tall, so radius 0.5 and height 2 give
            // scale 1.
            var scale = new Vector3(
                        capsuleCollider.radius / 0.5f * capsuleCollider.transform.lossyScale.x,
                        capsuleCollider.height / 2 * capsuleCollider.transform.lossyScale.y,
                        capsuleCollider.radius / 0.5f * capsuleCollider.transform.lossyScale.z);
            Quaternion rotation;
            // Directions 0, 1 and 2 are the X, Y and Z axes; 90° about forward lays the Y-up mesh
            // along X, and 90° about right lays it along Z.
            switch (capsuleCollider.direction)
            {
                case 0:
                    rotation = Quaternion.Euler(Vector3.forward * 90f);
                    break;
                case 1:
                    rotation = Quaternion.Euler(Vector3.up * 90f);
                    break;
                case 2:
                    rotation = Quaternion.Euler(Vector3.right * 90f);
                    break;
                default:
                    rotation = Quaternion.Euler(Vector3.zero);
                    break;
            }
            Gizmos.color = new Color(1f, 0f, 0f, 0.5f);
            Gizmos.DrawMesh(GetPrimitiveMesh(PrimitiveType.Capsule), capsuleCollider.transform.position + Pos, transform.rotation * rotation, scale);
        }
    }
    /// <summary>
    /// Builds a temporary primitive, keeps its shared mesh and destroys the object at once, which
    /// leaves the mesh asset intact.
    /// </summary>
    private Mesh GetPrimitiveMesh(PrimitiveType type) {
        var primitive = GameObject.CreatePrimitive(type);
        var mesh = primitive.GetComponent<MeshFilter>().sharedMesh;
        DestroyImmediate(primitive);
        return mesh;
    }
}
