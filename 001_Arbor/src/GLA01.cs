using UnityEngine;

/// <summary>
/// グレネードランチャー GLA01 の弾。Grenade と同じ動き。
/// </summary>
public class GLA01 : Grenade
{

}
