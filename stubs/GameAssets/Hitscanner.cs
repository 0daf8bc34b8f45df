// Stand-in for moveen's example Hitscanner (casts a ray from its object and keeps the last hit):
// plain, keeps values; physics casts report no hit here, so raycastHit is what is set on it.
using UnityEngine;

namespace moveen.example
{
    public class Hitscanner : MonoBehaviour
    {
        public RaycastHit raycastHit;
    }
}
