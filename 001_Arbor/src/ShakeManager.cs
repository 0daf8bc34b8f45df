/*
 * A component whose Start and Update bodies are both empty, so it does nothing.
 */
using UnityEngine;

public class ShakeManager : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
