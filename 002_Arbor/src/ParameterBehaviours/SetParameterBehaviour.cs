/*
 * Seals SetParameterBehaviourInternal into a concrete class that adds no members of its own.
 */
using UnityEngine;

namespace Arbor.ParameterBehaviours
{
    public sealed class SetParameterBehaviour : SetParameterBehaviourInternal
    {

    }
}
