/*
 * Main menu. On enable it keeps the screen awake and sets the music and calibrate icons from
 * current state. The music button flips AudioManager.SoundFlag, which saves the choice, and
 * updates the icon. Calibrate stores the current tilt as the neutral position and shows the
 * working icon for one second. Escape quits.
 */
using UnityEngine;
using UnityEngine.UI;


public class MenuScreen : MonoBehaviour {


	public Image musicImage;
	public Image calibareImage;

	public Sprite musicOn;
	public Sprite musicOff;

	public Sprite calibareNormal;
	public Sprite calibareWork;


	private void OnEnable()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		calibareImage.sprite = calibareNormal;

		if (AudioManager.instance.SoundFlag)
			musicImage.sprite = musicOn;
		else
			musicImage.sprite = musicOff;
	}

	private void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	
	
	public void OnMusicButtonClicked()
	{
		AudioManager.instance.SoundFlag = !AudioManager.instance.SoundFlag;
		if (AudioManager.instance.SoundFlag)
			musicImage.sprite = musicOn;
		else
			musicImage.sprite = musicOff;
	}


	public void Calibrate()
	{
		PlayerController.Calibrate();

		calibareImage.sprite = calibareWork;

		// Invoke finds the method by name, so the string must match ResetCalibareImage.
		Invoke("ResetCalibareImage",1f);
	}
	private void ResetCalibareImage()
	{
		calibareImage.sprite = calibareNormal;
	}


	public void OnPlay()
	{
		Application.LoadLevel("Level");
	}

	public void OnLB()
	{
		AudioManager.instance.PlaySoundClip(AudioManager.instance.click);
		GPGSManager.ShowLeaderboard();
	}
}
