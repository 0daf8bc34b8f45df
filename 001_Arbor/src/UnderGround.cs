using UnityEngine;

/// <summary>
/// Each update follows DeeeerManager.DPosition on X and Z while keeping its own height.
/// </summary>
public class UnderGround : UpdateFromExSerialized
{
    public override void UpdateMe()
    {
        var pos = DeeeerManager.DPosition;
        transform.position = new Vector3(pos.x, transform.position.y,pos.z);
    }
}
