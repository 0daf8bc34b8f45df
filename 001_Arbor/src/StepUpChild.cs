/*
 * Reports whether a non-trigger collider on LayerMask is touching this trigger. IsTriggerStay
 * turns on with each stay callback and turns off on any exit, or after remainTime (0.5 s) with no
 * stay callback.
 */
using UnityEngine;

public class StepUpChild : UpdateFromEx
{
    float remainTime = 0.5f;

    [HideInInspector]
    public LayerMask LayerMask;

    float lastStayTime;

    public bool IsTriggerStay=false;

    public override void UpdateMe()
    {
        if(Time.time - lastStayTime > remainTime)
        {
            IsTriggerStay = false;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.isTrigger) { return; }

        if (((1 << other.gameObject.layer) & LayerMask) != 0)
        {
            IsTriggerStay = true;

            lastStayTime = Time.time;

        }
    }

    private void OnTriggerExit(Collider other)
    {
        IsTriggerStay = false;
    }
}
