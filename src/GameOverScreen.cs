/*
 * Result panel for a failed level; its SetMsg receives the reason that Game.GameFail sends. On
 * enable it tries to show an interstitial ad, locks the buttons, takes the catch count and starts
 * a coroutine that fills the score texts. The score on this path is zero and the shared timer is
 * set to 0. The buttons unlock afterwards, with Next only when a next level exists and is
 * unlocked.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOverScreen : MonoBehaviour {

	public Text potScore;
	public Text levelScore;
	public Text timeScore;
	public Text highScore;

	public Text failMsg;

	public Button btnMenu;
	public Button btnLevel;
	public Button btnRestart;
	public Button btnNext;
	
	private string sharemsg;
	
	private int potBall;
	
	private int posScore;
	private int secondScore;
	private int totalscore;
	
	private Level currLevel;
	private Level nextLevel;

	private float interval = 0.01f;

	void OnEnable()
	{
		AdController.ShowInterAd();
		
		AudioSource src = gameObject.AddComponent<AudioSource>();
		src.playOnAwake = false;
		src.loop = true;
		src.clip = Resources.Load("Sounds/score",typeof(AudioClip)) as AudioClip;

		// setting current and next level
		currLevel = LevelManager.instance.currentLevel;
		// The next level is null past the last level, which keeps Next disabled.
		nextLevel = LevelManager.instance.GetNextLevel();

		// button off
		btnMenu.interactable = false;
		btnLevel.interactable = false;
		btnRestart.interactable = false;
		btnNext.interactable = false;

		
		potBall = Maze.instance.ballcatch;
		SetParam();

		

	}

	void OnDisable()
	{

	}
	
	public void SetMsg(string msg)
	{
		failMsg.text = msg;
	}
	
	private void SetParam()
	{
		potScore.text = potBall.ToString("000");
		timeScore.text = (Game.instance.timer/60).ToString("00")+":"+(Game.instance.timer%60).ToString("00");
		
		totalscore = 0;
		posScore = 0;
		secondScore = 0;
		
		highScore.text = "High Score : "+currLevel.levelScore.ToString("000");
		
		StartCoroutine(ProcessScore());
	}
	private IEnumerator ProcessScore()
	{
		secondScore = 0;

		
		// Caught balls are weighted by zero here, so posScore and the total are always 0 and the
		// half-second pause is skipped.
		posScore = potBall * 0;

		if((posScore+secondScore) > 0)
			yield return new  WaitForSeconds(0.5f);
		
		potBall = 0;
		
		potScore.text = posScore.ToString("000");
		

		// The shared timer is zeroed and the time text is replaced by the zero second score.
		Game.instance.timer = 0;
		timeScore.text = secondScore.ToString("000");
		
		totalscore = posScore + secondScore;
		levelScore.text = totalscore.ToString("000");
		currLevel.FailLevel(totalscore);
		
		// button on
		btnMenu.interactable = true;
		btnLevel.interactable = true;
		btnRestart.interactable = true;
		if (nextLevel!=null && !nextLevel.isLocked)
		{
			btnNext.interactable = true;
		}
		
	}

	/// <summary>
	/// Holding Escape quits the application while this panel is active.
	/// </summary>
	private void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	public void OnNext()
	{
		if (nextLevel!=null && !nextLevel.isLocked)
		{
			LevelManager.instance.LoadLevel(nextLevel);
		}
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
