// Stand-in for the water planar-reflection component (rendering): plain, keeps values; Instance is the
// live one.
using UnityEngine;

public class WaterReflection : MonoBehaviour
{
    public static WaterReflection Instance { get; private set; }

    public bool IsEnabled { get; set; } = true;

    void Awake() => Instance = this;

    void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }
}
