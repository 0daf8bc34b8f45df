/*
 * Puts the rigidbody to sleep in Start, so it stays at rest until something wakes it.
 */
using UnityEngine;

/// <summary>
/// Rigidbodyを即座に眠らせる
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class RigidbodySleepStart : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Rigidbody>().Sleep();
    }
}
