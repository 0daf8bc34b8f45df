// Stand-ins for engine namespaces the code only names in `using` directives. A namespace exists in
// a referenced assembly only if it holds a type, so each holds one small internal placeholder.
namespace UnityEngine.Assertions
{
    internal static class NamespacePlaceholder { }
}

namespace UnityEngine.Serialization
{
    internal static class NamespacePlaceholder { }
}

namespace UnityEngine.PS4
{
    internal static class NamespacePlaceholder { }
}
