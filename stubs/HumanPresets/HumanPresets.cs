// Stand-in for the HumanPresets package: the game only imports its namespace.
namespace HumanPresets
{
    // Only so that `using HumanPresets;` resolves.
    internal static class HumanPresetsNamespacePlaceholder { }
}
