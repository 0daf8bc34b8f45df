/*
 * Turns this object to face a target in LateUpdate, after targets have moved in Update; nothing
 * happens while Target is unset.
 */
using UnityEngine;

public class LookAtTargetController : MonoBehaviour {

    public Transform Target;

    public bool smooth = true;
    public float damping = 6.0f;
    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void LateUpdate () {
        if (Target != null)
        {
            if (smooth)
            {
                Quaternion lookRotation = Quaternion.LookRotation(Target.position - transform.position);
                // Eases by damping times frame time: 6 at 60 fps turns about a tenth of the
                // remaining angle per frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * damping);
            }
            else
            {
                transform.LookAt(Target);
            }

        }
    }
}
