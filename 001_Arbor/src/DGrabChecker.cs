/*
 * Lets the deer pick up and drop objects through a hinge joint. Trigger callbacks choose a nearby
 * object tagged "Grabbable" as CurrentTarget and show the grab button. GetButtonDown_Human
 * attaches that object's rigidbody to the joint through Grab, and GetButtonUp_Human or the
 * per-update check releases it. While something is held, the joint's connectedBody and isGrabing
 * mark the grab, and the GrabObjects visual for the held type is shown. Full-body IK is on unless
 * the type or era rules it out, and any parent RagdollDestroyer is paused until a full release.
 */
using System.Collections.Generic;
using UnityEngine;

public class DGrabChecker : UpdateFromExSerialized
{
    /// <summary>
    /// Visual object shown while an item of the matching GrabType is held; null entries are
    /// skipped.
    /// </summary>
    public Dictionary<GrabType, GameObject> GrabObjects = new Dictionary<GrabType, GameObject>();

    [SerializeField] HingeJoint joint = null;
    [SerializeField] RootMotion.FinalIK.FullBodyBipedIK fullBody = null;
    [SerializeField] List<RootMotion.FinalIK.FullBodyBipedIK> fullBodyList = null;
    [SerializeField] Fighter humanFighter = null;

    public GameObject CurrentTarget;
    /// <summary>
    /// Grabbable of the held object, kept so DontGrab can call GrabbedFinish; null when the held
    /// body has none.
    /// </summary>
    Grabbable CurrentGrab;

    public GrabType CurrentGrabType;
    /// <summary>
    /// True from Grab until DontGrabOnly; gates both checks in GrabExistsCheck.
    /// </summary>
    bool isGrabing = false;

    

    void Start()
    {
        // Starts with IK off and every grab visual hidden, so nothing shows before the first Grab.
        FullBodyEnabled(false);

        foreach (var item in GrabObjects)
        {
            if (item.Value)
            {
                item.Value.SetActive(false);
            }
        }
    }

    public override void UpdateMe()
    {
        GrabExistsCheck();
    }

    void GrabExistsCheck()
    {
        if (isGrabing)
        {
            // connectedBody reads as null once the held body is destroyed, so only the light
            // release runs here, skipping GrabbedFinish and the ragdoll restore.
            if (!joint.connectedBody)
            {
                DontGrabOnly();
            }
        }

        // Re-checked because the branch above may have cleared isGrabing; a held object that is
        // only deactivated gets the full release.
        if (isGrabing)
        {
            if (joint.connectedBody)
            {
                if (!joint.connectedBody.gameObject.activeInHierarchy)
                {
                    DontGrab();
                }
            }
        }

    }

    public bool GetButtonDown_Human()
    {
        if (!CurrentTarget)
        {
            return false;
        }

        // A target deactivated since it was chosen is cleared, and nothing is grabbed.
        if (!CurrentTarget.activeInHierarchy)
        {
            CurrentTarget = null;
            return false;
        }



        var rig = CurrentTarget.GetComponent<Rigidbody>();

        // A Grabbable's GrabTarget, when set, replaces the object's own rigidbody as the body
        // attached to the joint.
        var grabbable = CurrentTarget.GetComponent<Grabbable>();
        if (grabbable)
        {
            if (grabbable.GrabTarget)
            {
                rig = grabbable.GrabTarget;
            }
        }

        // Objects with no rigidbody can be targeted but not grabbed, and the call returns false.
        if(rig)
        {
            Grab(grabbable, rig);
            return true;
        }

        return false;
    }

    public void GetButtonUp_Human()
    {
        DontGrab();
    }

    void OnTriggerStay(Collider other)
    {
        if(other.tag != "Grabbable")
        {
            return;
        }

        // No new target is chosen while something is attached.
        if(joint.connectedBody)
        {
            return;
        }
        // OnTriggerStay fires every physics step, so the current target returns early instead of
        // being set up again.
        if (CurrentTarget == other.gameObject)
        {
            return;
        }

        // Outside the Normal and Human states the button is hidden and the target is left
        // unchanged.
        if (!DeeeerManager.StateEquals(DSTATE.Normal) && !DeeeerManager.StateEquals(DSTATE.Human))
        {
            UIManager.Instance.HaveButton.SetActive(false);
            return;
        }

        // Reset first so a target without a Grabbable does not keep the previous target's Buffer
        // offset; setting it here means the anchor is already in place when Grab connects the
        // body.
        joint.connectedAnchor = Vector3.zero;

        var grabbable = other.GetComponent<Grabbable>();
        if (grabbable)
        {
            if(!grabbable.CanGrab())
            {
                return;
            }
            joint.connectedAnchor = grabbable.Buffer;
        }

        UIManager.Instance.HaveButton.SetActive(true);
        CurrentTarget = other.gameObject;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag != "Grabbable")
        {
            return;
        }

        // Leaving any tagged collider clears the target, even one that is not CurrentTarget.
        CurrentTarget = null;
        UIManager.Instance.HaveButton.SetActive(false);
    }

    void Grab(Grabbable grabbable , Rigidbody rig)
    {
        isGrabing = true;
        bool isAvailableIK = true;

        if (grabbable)
        {
            grabbable.GrabbedStart();

            CurrentGrabType = grabbable.GrabType;

            if(GrabObjects.ContainsKey(grabbable.GrabType))
            {
                var grabObject = GrabObjects[grabbable.GrabType];

                if(grabObject)
                {
                    grabObject.SetActive(true);
                }
            }

            // Lightsabers, and anything held in the BossDeer era, are held without full-body IK.
            if (grabbable.GrabType == GrabType.Lightsaber || EraManager.CurrentEra == EraType.BossDeer)
            {
                isAvailableIK = false;
            }
        }

        // Re-centers the joint before connecting, so the held body attaches at the same local
        // point each time.
        joint.transform.localPosition = Vector3.zero;
        joint.connectedBody = rig;
        FullBodyEnabled(isAvailableIK);

        CurrentGrab = grabbable;
        SoundManager.PlaySound(GlobalGameDataManager.SoundData.NM_Catch, 1);

        UIManager.Instance.HaveButton.SetActive(false);



        // The held body's RagdollDestroyer is paused while it is held; DontGrab turns it back on.
        var ragdollDestroyer = rig.GetComponentInParent<RagdollDestroyer>();
        if(ragdollDestroyer)
        {
            ragdollDestroyer.IsActive = false;
        }

    }

    /// <summary>
    /// Full release: ends the fighter's hit event, notifies the Grabbable and restores the ragdoll
    /// destroyer. The self-release for a destroyed body in GrabExistsCheck skips these steps.
    /// </summary>
    void DontGrab()
    {
        // Called even when nothing is attached, so releasing the button always ends the fighter's
        // hit event.
        humanFighter.OnHitEventEnd();

        if(joint.connectedBody)
        {
            if (CurrentGrab)
            {
                CurrentGrab.GrabbedFinish();
                CurrentGrab = null;
            }

            // includeInactive true finds the destroyer even under an inactive parent, as when
            // GrabExistsCheck releases a deactivated object.
            var ragdollDestroyer = joint.connectedBody.gameObject.GetComponentInParent<RagdollDestroyer>(true);
            if (ragdollDestroyer)
            {
                ragdollDestroyer.IsActive = true;
            }

            DontGrabOnly();
            
            
        }

    }

    void DontGrabOnly()
    {
        // Hides the visual for the held type and resets CurrentGrabType to Other, which
        // DHuman.Attack reads to choose the attack.
        if (GrabObjects.ContainsKey(CurrentGrabType))
        {
            var grabObject = GrabObjects[CurrentGrabType];

            if (grabObject)
            {
                grabObject.SetActive(false);
            }
        }
        CurrentGrabType = GrabType.Other;
        



        joint.connectedBody = null;
        FullBodyEnabled(false);
        // The drop sound plays on every release, including the automatic one for a destroyed body.
        SoundManager.PlaySound(GlobalGameDataManager.SoundData.D_DownItem, 1);

        isGrabing = false;
    }

    /// <summary>
    /// Switches the main FullBodyBipedIK and every entry in fullBodyList together; fullBodyList
    /// must be assigned.
    /// </summary>
    public void FullBodyEnabled(bool e)
    {
        fullBody.enabled = e;
        foreach (var item in fullBodyList)
        {
            item.enabled = e;
        }
    }
}
