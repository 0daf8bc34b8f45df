/*
 * Pushes any rigidbody that enters this trigger away from this object on the ground plane, tilts
 * the push upward and adds a spin.
 */
using UnityEngine;

public class AttackForce : UpdateFromEx
{
    public float _forceHeight;
    public float _forcePower;
    public float _torquePower;

    private void OnTriggerEnter(Collider _collider)
    {
        Rigidbody _rigid = _collider.GetComponent<Rigidbody>();
        if (_rigid)
        {
            // Example: a target straight along +x with _forceHeight 0.5 gives (1, 0.5, 0), so the
            // impulse is that vector times _forcePower.
            Vector3 _angle = GetAngleVec(this.gameObject, _collider.gameObject);
            _angle += new Vector3(0f, _forceHeight, 0f);
            _rigid.AddForce(_angle * _forcePower, ForceMode.Impulse);
            // The torque always turns about the world right axis, whatever the push direction.
            _rigid.AddTorque(Vector3.right * _torquePower);
        }
    }

    private Vector3 GetAngleVec(GameObject _from, GameObject _to)
    {
        Vector3 _fromPos = new Vector3(_from.transform.position.x, 0f, _from.transform.position.z);
        Vector3 _toPos = new Vector3(_to.transform.position.x, 0f, _to.transform.position.z);
        // Heights are dropped before normalising, so the result is a horizontal unit vector, or
        // zero when both points share x and z.
        return Vector3.Normalize(_toPos - _fromPos);
    }
}
