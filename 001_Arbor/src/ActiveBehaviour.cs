/*
 * Sets the assigned Behaviour's enabled state once in Awake from the serialized PC flag, so it is
 * settled before any Start call runs.
 */
using Packages.AsyncAwaitUtil.Source;
using UnityEngine;
using UnityEngine.UI;

public class ActiveBehaviour : MonoBehaviour
{
    [SerializeField]
    Behaviour behaviour;

    [SerializeField]
    bool PC = true;
    [SerializeField]
    bool Xbox = true;
    [SerializeField]
    bool MS_Store = true;
    [SerializeField]
    bool PS4 = true;
    [SerializeField]
    bool Switch = true;

    void Awake()
    {
        behaviour.enabled = PC;
    }
}
