// Stand-in for the parts of moveen's utils that the project's copy (001_Arbor/src/moveen/utils) lacks:
// the box P<T>, the BiConsumer<A,B> interface and the Vector3 `mul` extension.
using UnityEngine;

namespace moveen.utils
{
    /// <summary>A mutable box.</summary>
    public class P<T>
    {
        public T v;
    }

    public interface BiConsumer<A, B>
    {
        void accept(A a, B b);
    }

    public static class MoveenExtensions
    {
        /// <summary>Component-wise product.</summary>
        public static Vector3 mul(this Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }
    }
}
