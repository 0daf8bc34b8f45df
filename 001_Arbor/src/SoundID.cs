/// <summary>
/// Skin change sounds: indices into EffectDataScriptable.SFXList, for SoundManager.PlaySound.
/// </summary>
public static class SoundID
{
    public const int StartSkin = 24;
    public const int BackSkin = 26;
}
