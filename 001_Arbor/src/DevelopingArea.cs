/*
 * While the player's hit box is farther from this object's center than half its X scale, the
 * developer eases toward a point lying distance beyond the hit box, away from the center.
 * Meanwhile the top arm turns toward lookTarget about Y only. The bottom arm always takes the top
 * arm's position but keeps its starting height.
 */
using UnityEngine;
public class DevelopingArea : UpdateFromEx
{
    [SerializeField] float distance = 2f;
    [SerializeField] float speed    = 1f;
    float r;
    [SerializeField] Transform developper;
    [SerializeField] Transform topArm;
    [SerializeField] Transform buttomArm;
    [SerializeField] Transform lookTarget;
    float y = -2.3f;
    float armY;
    Transform dHitBox;
    void Start()
    {
        dHitBox = DeeeerManager.Instance.DHitboxScript.transform;
        r       = transform.localScale.x / 2f;
        armY    = buttomArm.transform.position.y;
    }
    public override void UpdateMe()
    {
        if (Vector3.Distance(dHitBox.position, transform.position) > r)
        {
            // Example: center at the origin, hit box at (10,0,0) and distance 2 give a target of
            // (12,0,0).
            Vector3 direction = Vector3.Normalize(dHitBox.position - transform.position) * distance;
            developper.position = Vector3.Lerp(developper.position, dHitBox.position + direction, Time.deltaTime * speed);
            topArm.LookAt(lookTarget);
            topArm.SetLocalEulerAngleX(0);
            topArm.SetLocalEulerAngleZ(0);
        }
        buttomArm.transform.position = topArm.position;
        buttomArm.SetPositionY(armY);
    }
}
