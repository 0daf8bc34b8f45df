/*
 * Seals BehaviourTreeInternal into a concrete class that adds no members of its own.
 */
namespace Arbor.BehaviourTree
{
    public sealed class BehaviourTree : BehaviourTreeInternal
    {

    }
}
