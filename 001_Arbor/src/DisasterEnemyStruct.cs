/// <summary>
/// 災害レベルと敵の種類の組。敵エディタで決めた数の辞書のキー（保存される）。
/// </summary>
[System.Serializable]
public struct DisasterEnemyStruct
{
    /// <summary>
    /// Both fields together form the key, so each level and enemy pairing is distinct.
    /// </summary>
    public DisasterLevel disasterLevel;
    public EnemyType enemyType;
}
