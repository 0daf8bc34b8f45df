/*
 * Turns tires to a fixed local Z angle of -70 or back to 0, either at once or through a DOTween
 * rotation. Tires lists the transforms to turn, and when that list is empty the object's direct
 * children are used instead.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class VehicleTire : MonoBehaviour
{
    [SerializeField] public List<Transform> Tires;
    private float TargetAngle = -70;
    private float duration = 1f;
    private Ease ease = Ease.InQuad;

    public void ChangeTire_SF(bool withTween)
    {
        // An empty list falls back to direct children only, not deeper descendants.
        if(Tires.Count == 0)
        {
            foreach (Transform contentsTransform in this.transform)
            {
                ChangeAngle(contentsTransform, TargetAngle, withTween);
            }
        }
        else
        {
            foreach (var contentsTransform in Tires)
            {
                ChangeAngle(contentsTransform, TargetAngle, withTween);
            }
        }
    }

    public void ChangeTire_Normal(bool withTween)
    {
        if (Tires.Count == 0)
        {
            foreach (Transform contentsTransform in this.transform)
            {
                ChangeAngle(contentsTransform, 0, withTween);
            }
        }
        else
        {
            foreach (var contentsTransform in Tires)
            {
                ChangeAngle(contentsTransform, 0, withTween);
            }
        }
    }


    public void ChangeAngle(Transform t, float angle, bool withTween)
    {
        if (withTween)
        {
            // Only z changes; the current local x and y angles are kept, and the tween runs for
            // one second with InQuad easing.
            var angleVector = t.transform.localEulerAngles;
            angleVector.z = angle;
            t.DOLocalRotate(angleVector, duration).SetEase(ease);
        }
        else
        {
            // Without a tween, the Z angle is set immediately through SetEulerAngleZ.
            t.SetEulerAngleZ(angle);
        }
    }
}
