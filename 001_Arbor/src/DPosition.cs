/*
 * Keeps the deer's separate bodies in step on each update, so the body active in the current state
 * drives the others. In Human the character rigidbody follows the human one, otherwise the human
 * follows the character. In Ride the head follows the rider transform, otherwise the rider is
 * parked at RiderPosiTra. Last, the head controller corrects the character or puppet pelvis
 * position. The references used by UpdateMe are fetched in Start.
 */
using BehaviorDesigner.Runtime;
using MalbersAnimations.HAP;
using UnityEngine;

//ステートに応じて鹿本体・人間・騎乗時の座標を同期する
public class DPosition : UpdateFromEx
{
    [SerializeField]
    public Transform RiderPosiTra;

    private HeadController head;
    private Rigidbody r_Character, r_Human;
    private Transform t_Character, t_Human, t_Rider;

    public override void UpdateMe()
    {
        // Order matters: the human and rider syncs move the character before the head controller
        // makes its final position correction.
        UpdatePosition_Human();
        UpdatePosition_Rider();
        UpdatePosition_Normal();
    }

    private void UpdatePosition_Normal()
    {
        if(DeeeerManager.StateEquals(DSTATE.Ragdoll) || DeeeerManager.CurrentSTATEValue == DSTATE.Dead)
        {
            // Ragdoll and Dead correct the character position; every other state corrects the
            // puppet pelvis.
            head.ModifyCharacterPosition();
        }
        else
        {
            head.ModifyPuppetPelvisPosition_WithPuppetCheck();
        }
    }

    private void UpdatePosition_Human()
    {
        //鹿が人間になったとき
        if (DeeeerManager.StateEquals(DSTATE.Human))
        {
            r_Character.position = r_Human.position;
            // Rotation comes from the human's transform, while position comes from its rigidbody.
            r_Character.rotation = r_Human.transform.rotation;
        }
        else
        {
            r_Human.position = r_Character.position;
            r_Human.rotation = r_Character.rotation;
        }
    }

    private void UpdatePosition_Rider()
    {
        if (DeeeerManager.StateEquals(DSTATE.Ride))
        {
            head.transform.position = t_Rider.position;
            head.transform.rotation = t_Rider.rotation;
        }
        else
        {
            // While not riding, the rider transform is kept at RiderPosiTra so a mount starts from
            // there.
            t_Rider.position = RiderPosiTra.position;
            t_Rider.rotation = RiderPosiTra.rotation;
        }
    }

    private void Awake()
    {
        order = 2;
    }

    private void Start()
    {
        //コンストラクタ的な何か
        head = DeeeerManager.Instance.HeadControllerScript;
        r_Character = head.GetComponent<Rigidbody>();
        r_Human = DeeeerManager.Instance.DHumanScript.GetComponent<Rigidbody>();
        t_Rider = DeeeerManager.Instance.DRiderScript.transform;

        // Aligns each rigidbody with its transform once at start.
        r_Character.position = head.transform.position;
        r_Human.position = DeeeerManager.Instance.DHumanScript.transform.position;
    }
}
