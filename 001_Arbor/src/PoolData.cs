/// <summary>
/// プール1つ分の表示用データ（PoolVisualizer のリストの要素）。
/// </summary>
[System.Serializable]
public class PoolData
{
}
