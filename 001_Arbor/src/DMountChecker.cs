/*
 * Sets a mount as the rider's target when its trigger touches a collider that has MountTriggers
 * and a Mountable parent, and clears it when that trigger leaves. Enter and exit are both ignored
 * while riding or mounting, so the target can't change mid-ride.
 */
using MalbersAnimations.HAP;
using UnityEngine;

//マウント用トリガーに入ったら騎乗対象として登録する
public class DMountChecker : MonoBehaviour
{
    [SerializeField]
    private Rider rider;

    private void OnTriggerEnter(Collider other)
    {
        var mountTrigger = other.GetComponent<MountTriggers>();
        if (!mountTrigger)
        {
            return;
        }

        var mnt = other.GetComponentInParent<Mountable>();
        if (!mnt)
        {
            return;
        }

        if (rider.IsRiding)
        {
            return;
        }

        if (rider.IsMouting)
        {
            return;
        }

        rider.Montura = mnt;
        rider.MountTrigger = mountTrigger;
        // Tells the mount it can be mounted; the exit handler sends false when the target is
        // cleared.
        mnt.OnCanBeMounted.Invoke(true);

    }

    private void OnTriggerExit(Collider other)
    {
        // Exit filters by tag first, while enter checks only the components.
        if (other.gameObject.tag != ConstantScriptable.Tag_MountTrigger)
        {
            return;
        }

        if (rider.IsRiding)
        {
            return;
        }

        if (rider.IsMouting)
        {
            return;
        }

        var mountTrigger = other.GetComponent<MountTriggers>();
        if (!mountTrigger)
        {
            return;
        }

        var mnt = other.GetComponentInParent<Mountable>();
        if (!mnt)
        {
            return;
        }

        // A mount already being ridden keeps its registration when its trigger leaves.
        if (mnt.Mounted)
        {
            return;
        }

        // Clears only when the leaving trigger is the one registered, so leaving an old trigger
        // does not drop a newer target.
        if (rider.MountTrigger == mountTrigger)
        {
            rider.MountTrigger = null;
            rider.Montura = null;
            mnt.OnCanBeMounted.Invoke(false);
        }
    }
}
