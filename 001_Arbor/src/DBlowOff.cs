/*
 * Throws the deer's ragdoll away from a hit point. It is triggered by running cars touching this
 * collider or by direct calls to BlowOff. For one second after each accepted call, further calls
 * are ignored.
 */
using System.Collections;
using UnityEngine;

public class DBlowOff : UpdateFromEx
{
    private float invincibleTime = 1f;
    private float lastBlowOffTime;

    private void Awake()
    {
        order = 4;
    }

    private void OnTriggerEnter(Collider other)
    {
        CarPath _car = other.gameObject.GetComponent<CarPath>();
        if (_car && _car.IsRunning)
        {
            Vector3 hitPos = other.ClosestPoint(transform.position);
            BlowOff(hitPos);
            EffectManager.EffectPlay(EffectType.BlowOff_Car, hitPos);
        }
    }

    public void BlowOff(Vector3 hitPos)
    {
        // The timer restarts on every call that gets past this check, even when the state below
        // does not qualify.
        if(Time.time - lastBlowOffTime < invincibleTime)
        {
            return;
        }
        lastBlowOffTime = Time.time;
        DSTATE _state = DeeeerManager.CurrentSTATEValue;
        if(_state == DSTATE.Normal || _state == DSTATE.Ragdoll ||_state == DSTATE.Dead)
        {
            if(_state == DSTATE.Normal)
            {
                // From Normal the ragdoll is switched on first; Ragdoll and Dead only get the
                // push.
                DeeeerManager.Instance.HeadControllerScript.ActivateRagDoll(false);
            }
            StartCoroutine(WaitAndBlowOff(hitPos));
        }

    }

    private IEnumerator WaitAndBlowOff(Vector3 hitPos)
    {
        // Waiting until the end of the frame lets the force land after any ragdoll switch made
        // this frame.
        yield return new WaitForEndOfFrame();
        Vector3 direction = transform.position - hitPos;
        direction.Normalize();
        // The horizontal part is unit length and y is then set to 1, so the throw always rises. A
        // hit point one unit toward -z gives (0, 1, 1) before FORCE_LARGE is applied.
        direction.y = 1;
        Rigidbody _rig = DeeeerManager.Instance.DeeeerPuppetPelvisRigidbody;
        float _power = ScriptableObjectManager.Constant.FORCE_LARGE;
        DamageManager.BlowOff(_rig, direction, _power);
    }
}
