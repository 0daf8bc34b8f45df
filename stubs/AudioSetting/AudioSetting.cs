// Stand-in for the AudioSetting package: the game only imports its namespace.
namespace AudioSetting
{
    // Only so that `using AudioSetting;` resolves.
    internal static class AudioSettingNamespacePlaceholder { }
}
