// Stand-in for the AsyncAwaitUtil package: the game only names its namespace in using directives.
namespace Packages.AsyncAwaitUtil.Source
{
    // A namespace exists in a referenced assembly only when it holds a type.
    public static class AsyncAwaitUtilNamespace
    {
    }
}
