/// <summary>
/// Grab sounds of the blades: indices into EffectDataScriptable.SFXList, for SoundManager.PlaySound.
/// </summary>
public static class SoundName
{
    public const int SE_KatanaStart = 27;
    public const int SE_Lightsaber = 28;
}
