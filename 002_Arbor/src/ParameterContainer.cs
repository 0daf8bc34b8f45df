/*
 * Seals ParameterContainerInternal into a concrete class that adds no members of its own.
 */
namespace Arbor
{
    public sealed class ParameterContainer : ParameterContainerInternal
    {

    }
}
