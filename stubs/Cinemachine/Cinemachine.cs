// Stand-in for Cinemachine 2.x (brain, virtual camera lens, impulse source and manager): plain, keeps values.
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float FieldOfView;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public LensSettings m_Lens;
    }

    public class CinemachineBrain : MonoBehaviour
    {
        public bool m_IgnoreTimeScale;
    }

    public class CinemachineImpulseSource : MonoBehaviour
    {
        // Camera shake is rendering; the call is only counted.
        public int ImpulseCount { get; private set; }

        public void GenerateImpulse() => ImpulseCount++;
    }

    // A plain object, not a component: one shared instance.
    public class CinemachineImpulseManager
    {
        public static CinemachineImpulseManager Instance { get; } = new CinemachineImpulseManager();

        public bool IgnoreTimeScale { get; set; }
    }
}
