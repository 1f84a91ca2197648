/*
 * Pause panel. Enabling it freezes time and tilt physics and disabling it restores both, so the
 * panel's active state is the pause state. The music button flips the saved audio flag and updates
 * its label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScreen : MonoBehaviour {

	public Text musicText;


	void OnEnable()
	{
		Time.timeScale = 0;
		
		PlayerController.isGameRunning = false;

		if (AudioManager.instance.SoundFlag)
			musicText.text = "Music : ON";
		else
			musicText.text = "Music : OFF";
	}
	void OnDisable()
	{
		Time.timeScale = 1;
		
		PlayerController.isGameRunning = true;
	}


	public void OnMusic()
	{
		AudioManager.instance.SoundFlag = !AudioManager.instance.SoundFlag;

		if (AudioManager.instance.SoundFlag)
			musicText.text = "Music : ON";
		else
			musicText.text = "Music : OFF";
	}

	public void OnRestart()
	{
		LevelManager.instance.RestartLevel();
	}
	public void OnMenu()
	{
		Application.LoadLevel("Menu");
	}
	public void OnLevel()
	{
		Application.LoadLevel("Level");
	}
}
