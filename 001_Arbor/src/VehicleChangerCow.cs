using UnityEngine;

/// <summary>
/// This class has no behaviour.
/// </summary>
public class VehicleChangerCow : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
