// Stand-in for the melee Fighter component (an asset's hit-event receiver, on the boss dog and on the
// human form): plain, keeps values.
using UnityEngine;

public class Fighter : MonoBehaviour
{
    /// <summary>True between OnHitEventStart and OnHitEventEnd (animation events).</summary>
    public bool IsHitEventActive { get; private set; }

    public void OnHitEventStart() => IsHitEventActive = true;

    public void OnHitEventEnd() => IsHitEventActive = false;
}
