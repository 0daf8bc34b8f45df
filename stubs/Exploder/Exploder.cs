// Stand-in for the Exploder asset (mesh explosion): plain, keeps values. Exploder.Explodable is the game's own.
using UnityEngine;

namespace Exploder
{
    public class ExploderOption : MonoBehaviour
    {
        public Vector4 CrossSectionUV { get; set; }
    }
}

namespace Exploder.Utils
{
    public class ExploderSingleton : MonoBehaviour
    {
        public static ExploderSingleton Instance { get; private set; }

        public int TargetFragments { get; set; }
        public GameObject LastExploded { get; private set; }

        void Awake() => Instance = this;

        void OnDestroy()
        {
            if (Instance == this) Instance = null;
        }

        // The fragments are rendering: the call is recorded and the object goes.
        public void ExplodeObject(GameObject obj)
        {
            LastExploded = obj;
            Destroy(obj);
        }
    }
}
