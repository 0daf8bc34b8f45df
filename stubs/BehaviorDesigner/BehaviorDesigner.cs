// Stand-in for Opsive's Behavior Designer: the game only imports its namespace.
namespace BehaviorDesigner.Runtime
{
    // Only so that `using BehaviorDesigner.Runtime;` resolves.
    internal static class RuntimeNamespacePlaceholder { }
}
