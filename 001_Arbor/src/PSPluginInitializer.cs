/*
 * A plain C# class with no members, holding no state.
 */
using UnityEngine;

public class PSPluginInitializer
{
}
