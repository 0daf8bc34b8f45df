// Stand-in for RootMotion's PuppetMaster (RootMotion.Dynamics) and Final IK (RootMotion.FinalIK): plain, keeps values.
using UnityEngine;

namespace RootMotion.Dynamics
{
    public class PuppetMaster : MonoBehaviour
    {
        public enum Mode { Active, Kinematic }
        public enum State { Alive, Dead }

        public Mode mode;
        public State state;
        public float mappingWeight = 1f;

        // The puppet is active while its component is.
        public bool isActive => isActiveAndEnabled;
    }

    public class BehaviourPuppet : MonoBehaviour { }
}

namespace RootMotion.FinalIK
{
    public class IK : MonoBehaviour { }

    public class IKSolverCCD
    {
        public Transform target;
    }

    public class CCDIK : IK
    {
        public IKSolverCCD solver = new IKSolverCCD();
    }

    public class FullBodyBipedIK : IK { }
}
