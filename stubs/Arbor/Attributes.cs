// Stand-in for Arbor's editor attributes (behaviour menu entries); they only keep their values.
using System;

namespace Arbor
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddBehaviourMenu : Attribute
    {
        public string menuName { get; private set; }

        public AddBehaviourMenu(string menuName)
        {
            this.menuName = menuName;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BuiltInBehaviour : Attribute
    {
    }
}
