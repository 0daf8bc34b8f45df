// Stand-in for Odin Inspector's SerializedMonoBehaviour: a MonoBehaviour (Odin's extra serialization is not needed here).
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public abstract class SerializedMonoBehaviour : MonoBehaviour
    {
    }
}
