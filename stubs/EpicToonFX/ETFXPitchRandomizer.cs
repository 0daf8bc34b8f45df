// Stand-in for Epic Toon FX's ETFXPitchRandomizer (sound of an effect): plain, plays through its AudioSource.
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ETFXPitchRandomizer : MonoBehaviour
{
    AudioSource source;

    public AudioSource audioSource => source ? source : (source = GetComponent<AudioSource>());

    public void Play() => audioSource.Play();

    public void Play(AudioClip clip)
    {
        audioSource.clip = clip;
        audioSource.Play();
    }
}
