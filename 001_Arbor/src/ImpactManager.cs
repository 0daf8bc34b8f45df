/// <summary>
/// Impacts of shots. The effect and sound of a hit are played by ProjectileManager.ProjectileDamage
/// through EffectManager, and the projectile pools are made by ProjectileManager.Initialize.
/// </summary>
public static class ImpactManager
{
    /// <summary>
    /// Called with the other hit systems when the deer starts. EffectManager needs nothing made
    /// beforehand, so there is nothing to prepare.
    /// </summary>
    public static void Initialize()
    {
    }
}
