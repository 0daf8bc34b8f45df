/*
 * Forwards Play(i) to SoundManager.PlaySound with fixed 1f and Vector3.zero arguments.
 */
using UnityEngine;

public class SoundEvent : MonoBehaviour
{
    public void Play(int i)
    {
        SoundManager.PlaySound(i, 1f, Vector3.zero);
    }
}
