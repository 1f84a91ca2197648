/*
 * Button hook that plays its clip through AudioManager, silent when sound is off.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {

	public AudioClip sound;

	public void OnClickPlaySound()
	{
		AudioManager.instance.PlaySoundClip(sound);
	}
}
