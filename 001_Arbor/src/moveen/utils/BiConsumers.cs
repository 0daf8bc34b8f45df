/*
 * Two BiConsumer implementations that write into the second P<Vector3>. One sets b to a's value
 * combined with the stored m through mul. The other always sets b to the constant c and ignores a.
 */
using UnityEngine;

namespace moveen.utils
{
    /// <remarks>
    /// 乗算
    /// </remarks>
    public class BiConsumerImplV3V3 : BiConsumer<P<Vector3>, P<Vector3>>
    {
        public Vector3 m;
        public BiConsumerImplV3V3(Vector3 mul)
        {
            m = mul;
        }

        public void accept(P<Vector3> a, P<Vector3> b)
        {
            b.v = a.v.mul(m); // b << a
        }
    }

    /// <remarks>
    /// 定数
    /// </remarks>
    public class BiConsumerImplV3V3Const : BiConsumer<P<Vector3>, P<Vector3>>
    {
        public Vector3 c;
        public BiConsumerImplV3V3Const(Vector3 c)
        {
            this.c = c;
        }

        public void accept(P<Vector3> a, P<Vector3> b)
        {
            b.v = c;// b << c
        }
    }
}
