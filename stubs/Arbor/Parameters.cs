// Stand-in for Arbor's parameter containers and parameter behaviours, the behaviour tree graph,
// and the Arbor.Playables namespace: bases of 002_Arbor's sealed faces that hold no logic here.
using UnityEngine;

namespace Arbor
{
    public class ParameterContainerInternal : MonoBehaviour
    {
    }

    public class GlobalParameterContainerInternal : MonoBehaviour
    {
    }
}

namespace Arbor.ParameterBehaviours
{
    public class GetParameterCalculatorInternal : MonoBehaviour
    {
    }

    public class SetParameterActionInternal : MonoBehaviour
    {
    }

    public class SetParameterBehaviourInternal : StateBehaviour
    {
    }
}

namespace Arbor.BehaviourTree
{
    public class BehaviourTreeInternal : NodeGraph
    {
    }
}

namespace Arbor.Playables
{
    // Only here so that `using Arbor.Playables;` resolves.
    public static class PlayablesPlaceholder
    {
    }
}
