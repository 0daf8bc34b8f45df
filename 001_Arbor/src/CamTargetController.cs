/*
 * Moves the Cinemachine camera's target between parent transforms, one for each mode, and tweens
 * the lens field of view and pivot distance to match. Each ChangeCamPosi_ method reparents the
 * target, starts a one-second slide to the new parent's origin, tweens the FOV and pivot, and then
 * enables the Cinemachine brain. All moves are DOTween tweens, so they play out over the following
 * frames rather than at once.
 */
using Cinemachine;
using DG.Tweening;
using UnityEngine;

public class CamTargetController : UpdateFromEx
{
    [SerializeField]
    private Transform camTarget;
    [SerializeField]
    private Transform camPivot;
    [SerializeField]
    public CinemachineVirtualCamera VCam;
    /// <summary>
    /// ノーマル状態の親
    /// </summary>
    [SerializeField]
    private Transform inNormalCamTargetParent;
    [SerializeField]
    private Transform inPuppetCamTargetParent;
    [SerializeField]
    private Transform inRideCamTargetParent;
    [SerializeField]
    private Transform inHumanCamTargetParent;
    [SerializeField]
    private float distance = 1f;
    [SerializeField]
    private float FOVChangeSpeed;
    [SerializeField]
    private float FOV_Normal;
    [SerializeField]
    private float FOV_Ragdoll;
    [SerializeField]
    private float FOV_Ride;
    [SerializeField]
    private float FOV_Human;

    private void Start()
    {
        ChangeCamPosi_Normal();
    }

    public void ChangeCamPosi_Normal()
    {
        CamTargetParentChange(inNormalCamTargetParent);
        FOVChange(FOV_Normal);
        CinemachineBrainChanger.EnableCinemachineBrain();
    }

    public void ChangeCamPosi_Ragdoll()
    {
        CamTargetParentChange(inPuppetCamTargetParent);
        FOVChange(FOV_Ragdoll);
        CinemachineBrainChanger.EnableCinemachineBrain();
    }

    public void ChangeCamPosi_Ride()
    {
        // These are the same steps as CamTargetParentChange, written out inline.
        camTarget.parent = inRideCamTargetParent;
        camTarget.DOLocalMove(Vector3.zero, 1);
        FOVChange(FOV_Ride);
        CinemachineBrainChanger.EnableCinemachineBrain();
    }

    public void ChangeCamPosi_Human()
    {
        CamTargetParentChange(inHumanCamTargetParent);
        FOVChange(FOV_Human);
        CinemachineBrainChanger.EnableCinemachineBrain();
    }

    public void ChangeCamZ(float camZ)
    {
        // The pivot is placed on negative local z, so a distance of 1 moves it to z = -1 over one
        // second.
        camPivot.DOLocalMoveZ(-camZ, 1);
    }

    public void CamTargetParentChange(Transform targetParent)
    {
        camTarget.parent = targetParent;
        // Setting the parent keeps the world position, so this tween slides the target from where
        // it was to the new parent's origin.
        camTarget.DOLocalMove(Vector3.zero, 1);
    }

    public void FOVChange(float fov, float camZ)
    {
        ChangeCamZ(camZ);
        // FOVChangeSpeed is the tween duration in seconds, not a rate: a larger value gives a
        // slower change.
        DOTween.To(() => VCam.m_Lens.FieldOfView, (fieldOfView) => VCam.m_Lens.FieldOfView = fieldOfView, fov, FOVChangeSpeed);
    }

    public void FOVChange(float fov)
    {
        // Every mode change goes through here with the serialized distance, so all modes share one
        // pivot offset.
        FOVChange(fov, distance);
    }
}
