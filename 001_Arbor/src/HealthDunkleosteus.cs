/*
 * Unlocks the Dunkleosteus achievement, then runs the base destruction.
 */
using UnityEngine;
public class HealthDunkleosteus : ObjectHasHealthBar
{
    public override void Destroy()
    {
        SteamAchievements.Unlock(ACHVType.Dunkleosteus);
        base.Destroy();
    }
}
