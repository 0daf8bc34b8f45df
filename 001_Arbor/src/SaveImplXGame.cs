using UnityEngine;

/// <summary>
/// Subclasses SaveImplBase without overrides, so it inherits every do-nothing default.
/// </summary>
public class SaveImplXGame : SaveImplBase
{
}
