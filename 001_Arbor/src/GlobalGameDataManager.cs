/// <summary>
/// Game-wide data shared by the deer's components.
/// </summary>
public static class GlobalGameDataManager
{
    /// <summary>
    /// Sounds of the deer's human form: indices into EffectDataScriptable.SFXList, for
    /// SoundManager.PlaySound.
    /// </summary>
    public static class SoundData
    {
        public const int NM_Catch = 1;
        public const int D_DownItem = 35;
        public const int D_ATTACK = 41;
        public const int BN_light_saber_sound_response_3 = 42;
    }
}
