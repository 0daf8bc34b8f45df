/*
 * Seals SetParameterActionInternal into a concrete class that adds no members of its own.
 */
using UnityEngine;
using Arbor;

namespace Arbor.ParameterBehaviours
{
    public sealed class SetParameterAction : SetParameterActionInternal
    {

    }
}
