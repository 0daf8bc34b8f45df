/// <summary>
/// Warp sounds: indices into EffectDataScriptable.SFXList, for SoundManager.PlaySound.
/// </summary>
public static class SoundResourceType
{
    public const int Teleport = 31;
}
