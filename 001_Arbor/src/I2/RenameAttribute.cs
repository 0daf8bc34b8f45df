/*
 * Property attribute that carries a display name, an optional tooltip and a horizontal spacing for
 * a property drawer to read. The two-argument form uses zero spacing.
 */
using UnityEngine;

namespace I2
{
    public class RenameAttribute : PropertyAttribute
    {
        public readonly string Name;
        public readonly string Tooltip;
        public readonly int HorizSpace;

        public RenameAttribute(int hspace, string name, string tooltip = null)
        {
            Name = name;
            Tooltip = tooltip;
            HorizSpace = hspace;
        }

        public RenameAttribute(string name, string tooltip = null) : this(0, name, tooltip)
        { }
    }
}
