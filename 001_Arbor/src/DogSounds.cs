/*
 * Plays one dog voice clip as a one-shot; index must be a valid position in DogVoices, or the list
 * indexer throws.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using AudioSetting;

public class DogSounds : MonoBehaviour {
	[SerializeField] List<AudioClip> DogVoices = default;
	[SerializeField] AudioSource audioSource = default;

	public void _DogVoicePlay(int index) {
		audioSource.PlayOneShot(DogVoices[index]);
	}
}
