// Stand-in for Borodar's Farland Skies - Low Poly (skybox day cycle and its singleton helper): plain, keeps values.
using UnityEngine;

namespace Borodar.FarlandSkies.Core.Helpers
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        // The live instance of T in the scene, found on first use.
        public static T Instance => instance ? instance : (instance = FindObjectOfType<T>());
    }
}

namespace Borodar.FarlandSkies.LowPoly
{
    using Borodar.FarlandSkies.Core.Helpers;

    public class SkyboxCycleManager : Singleton<SkyboxCycleManager>
    {
        public bool Paused { get; set; }
        public float CycleProgress { get; set; }
    }
}
