/*
 * Lifts the parent ThirdPersonEngine when this trigger touches a non-trigger collider on layerMask
 * while the character is grounded and has move input. A waitTime cooldown, counted down in
 * UpdateMe, spaces the lifts apart. A StepUpChild given the same mask in Start blocks the lift
 * while it reports contact.
 */
using UnityEngine;
using DG.Tweening;

public class StepUp : UpdateFromEx
{
    [SerializeField]
    float up = 0.4f;

    [SerializeField]
    float forward = 0.4f;

    [SerializeField, Header("上に上がる時間")]
    float duration = 0.1f;

    [SerializeField]
    float waitTime = 0.2f;

    float remainingTime;

    ThirdPersonEngineController.ThirdPersonEngine tpe;

    [SerializeField]
    LayerMask layerMask;

    [SerializeField]
    StepUpChild stepUpChild;




    private void Start()
    {
        tpe = GetComponentInParent<ThirdPersonEngineController.ThirdPersonEngine>();

        remainingTime = waitTime;

        stepUpChild.LayerMask = layerMask;
    }

    public override void UpdateMe()
    {
        remainingTime -= Time.deltaTime;
    }

    private void OnTriggerStay(Collider other)
    {
        //ディアーが乗り越え中か判定し、条件に沿って上下に移動する。

        if (remainingTime > 0) { return; }

        if (other.isTrigger) { return; }

        //前の子コライダーでなにか引っかかっていたなら、リターン
        if(stepUpChild.IsTriggerStay) { return; }

        if(tpe.isGrounded && ((1 << other.gameObject.layer) & layerMask) != 0)
        {
            if (DeeeerManager.MoveInput.y != 0 || DeeeerManager.MoveInput.x!=0)
            {
                // The goal height is taken from this trigger's height, not the character's; for
                // example, a trigger at y 1.0 with up 0.4 tweens the character to 1.4.
                float goalY = up + transform.position.y;

                tpe.transform.DOMoveY(goalY, duration);
            
                remainingTime = waitTime;
            }
        }
    }
}
