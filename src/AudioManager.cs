/*
 * Holds one persistent audio source for background music and one-shot effects. The on/off choice
 * is saved under "Audio", and Start applies it through SoundFlag, which defaults to on.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour {

	public static AudioManager instance;
	
	// audio
	public AudioClip click;
	public AudioClip star;

	private bool soundFlag;



	/// <summary>
	/// Assigning the flag also saves it and starts or stops the music, so one assignment toggles
	/// audio.
	/// </summary>
	public bool SoundFlag
	{
		get
		{
			return soundFlag;
		}
		set
		{
			soundFlag = value;
			if(soundFlag)
			{
				PlayerPrefs.SetInt("Audio",1);
				this.PlayMusic();
			}
			else
			{
				PlayerPrefs.SetInt("Audio",0);
				this.StopMusic();
			}
		}
	}

	public void Awake()
	{
		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	public void Start()
	{
		int i = PlayerPrefs.GetInt("Audio",1);
		switch(i)
		{
			case 1 :  SoundFlag = true;
			break;
			case 0 : SoundFlag = false;
			break;
		}
	}

	public void PlayMusic()
	{
		GetComponent<AudioSource>().Play();
	}
	public void StopMusic()
	{
		GetComponent<AudioSource>().Stop();
	}
	public void PlaySoundClip(AudioClip clip)
	{
		if(SoundFlag == true)
			GetComponent<AudioSource>().PlayOneShot(clip);
	}
}
