using UnityEngine;

[System.Serializable]
public class ImpactData
{
    public string prefab = "None";
    public string sound = "None";
}

[System.Serializable]
public class HitData
{
    public new Collider collider;
    public bool result;
    public GameObject gameObject;
    public Vector3 direction = Vector3.up;
    public Vector3 position = Vector3.zero;
    /// <summary>
    /// Infinity marks no measured hit; RayCastHitToHitData fills in the real distance.
    /// </summary>
    public float distance = Mathf.Infinity;
}
