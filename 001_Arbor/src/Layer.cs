/// <summary>
/// Layer numbers of the project's physics layers, for gameObject.layer.
/// </summary>
public enum Layer
{
    // Unity's built-in "Ignore Raycast" layer, left out of the projectile hit masks.
    Ignore = 2,
}
