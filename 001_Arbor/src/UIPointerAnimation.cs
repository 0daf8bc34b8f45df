using UnityEngine;

/// <summary>
/// Has empty Start and Update methods.
/// </summary>
public class UIPointerAnimation : MonoBehaviour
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
