/// <summary>
/// Sound effects by name: indices into EffectDataScriptable.SFXList, for SoundManager.PlaySound.
/// </summary>
public static class SEType
{
    public const int Organic_Small = 10;
    public const int EnemyOpen = 12;
    public const int GrassCut = 21;
    public const int SpawnSheep = 22;
    public const int SheepHover = 23;
}
