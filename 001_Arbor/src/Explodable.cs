// Stands in for the Exploder asset's Explodable, which this game changed to derive from UpdateFromEx
// (ObjectHasHealthBar sets its UpdateOrder, SheepMissile its order and UpdateMe).
namespace Exploder
{
    /// <summary>
    /// 爆発させられるものの印。壊す時は ExploderSingleton.ExplodeObject に渡す。
    /// </summary>
    public class Explodable : UpdateFromEx
    {
    }
}
