// Stand-in for Arbor's Flexible* values (FlexibleBool, FlexibleTransform): a constant value.
using System;
using UnityEngine;

namespace Arbor
{
    [Serializable]
    public class FlexibleBool
    {
        [SerializeField]
        bool _Value;

        /// <summary>
        /// Only the stored field is returned here; in Arbor the value can also come from a graph
        /// parameter or a data slot.
        /// </summary>
        public bool value { get { return _Value; } }

        public FlexibleBool()
        {
        }

        public FlexibleBool(bool value)
        {
            _Value = value;
        }
    }

    [Serializable]
    public class FlexibleTransform
    {
        [SerializeField]
        Transform _Value;

        public Transform value { get { return _Value; } }

        public FlexibleTransform()
        {
        }

        public FlexibleTransform(Transform value)
        {
            _Value = value;
        }

        public static explicit operator FlexibleTransform(Transform value)
        {
            return new FlexibleTransform(value);
        }
    }
}
