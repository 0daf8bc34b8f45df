/*
 * At start, pushes the object backward and slightly up with a random spin, then hides
 * destroyObject, which is the object itself by default, after three seconds.
 */
using UnityEngine;

public class RigidBodyAddForceCustom : UpdateFromEx 
{
    [SerializeField] private GameObject destroyObject;
    private float destroyTime = 3;
    // Start is called before the first frame update
    void Start()
    {
        if (!destroyObject)
        {
            destroyObject = gameObject;
        }

        Rigidbody rb = GetComponent<Rigidbody>();
        if (!rb)
        {
            // With no Rigidbody, no force is applied, but the countdown still runs.
            return;
        }

        // The direction is back plus half of up, with a length of about 1.12, and VelocityChange
        // ignores mass, so the object gains a speed of about 1.12 × FORCE_SMALL.
        Vector3 moveDir = -transform.forward + transform.up / 2;
        float power = ScriptableObjectManager.Constant.FORCE_SMALL;
        rb.AddTorque(power * UnityEngine.Random.rotation.eulerAngles.normalized, ForceMode.VelocityChange);
        rb.AddForce(power * moveDir, ForceMode.VelocityChange);
    }


    // Update is called once per frame
    public override void UpdateMe()
    {
        destroyTime -= Time.deltaTime;
        if (destroyTime <= 0)
        {
            destroyObject.SetActive(false);
        }
    }
}
