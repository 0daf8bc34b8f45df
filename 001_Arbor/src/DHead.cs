/*
 * Runs at update order 2 and, on Start, takes the deer's PuppetMaster from DeeeerManager and
 * switches it to kinematic mode.
 */
using UnityEngine;
using RootMotion.Dynamics;

public class DHead : UpdateFromEx
{
    [SerializeField] LayerMask layerMask;
    public RaycastHit Hit;
    [SerializeField] float distance;
    [SerializeField] float startDistance = 1;
    [SerializeField] float startTime = 5;

    PuppetMaster puppet;
    BehaviourPuppet bPuppet;

    void Awake()
    {
        UpdateOrder = 2;
    }

    void Start()
    {
        puppet = DeeeerManager.Instance.DeeeerPuppet;
        puppet.mode = PuppetMaster.Mode.Kinematic;
    }
}
