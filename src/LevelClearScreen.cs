/*
 * Result panel for a cleared level. On enable it tries to show an interstitial ad, resets the
 * stars and buttons, unlocks the next level and starts a coroutine. The coroutine counts caught
 * balls up at 5 points each, then the remaining seconds at 1 point each, with a rising-pitch clip,
 * and then saves through Level.ClearLevel and lights stars from the saved best.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelClearScreen : MonoBehaviour {

	public GameObject yepobj;
	public GameObject[] objText;
	
	public Text potScore;
	public Text levelScore;
	public Text timeScore;
	public Text highScore;
	
	public Image[] stars;
	
	public Button btnMenu;
	public Button btnLevel;
	public Button btnRestart;
	public Button btnNext;
	public Button btnShare;
	
	private string sharemsg;
	
	private int potBall;
	
	private int posScore;
	private int secondScore;
	private int totalscore;
	
	private int starcount;
	
	private Level currLevel;
	private Level nextLevel;
	
	private float interval = 0.01f;

	void OnEnable()
	{
		AdController.ShowInterAd();
		AudioSource src = gameObject.AddComponent<AudioSource>();
		src.playOnAwake = false;
		src.loop = true;
		// Later code reaches this clip through GetComponent, which needs this added source to be
		// the object's only AudioSource.
		src.clip = Resources.Load("Sounds/score",typeof(AudioClip)) as AudioClip;

		foreach (var item in stars)
		{
			item.color = Color.black;
		}
		
		// button off
		btnMenu.interactable = false;
		btnLevel.interactable = false;
		btnRestart.interactable = false;
		btnNext.interactable = false;
		btnShare.interactable = false;

		// setting current and next level
		currLevel = LevelManager.instance.currentLevel;
		nextLevel = LevelManager.instance.GetNextLevel();

		potBall = Maze.instance.ballcatch;

	    // unlock next level
		if(nextLevel != null)
			nextLevel.UnLockLevel();

		// load result
		SetParam();

	}

	void OnDisable()
	{

	}
	
	private void SetParam()
	{
		potScore.text = potBall.ToString("000");
		timeScore.text = (Game.instance.timer/60).ToString("00")+":"+(Game.instance.timer%60).ToString("00");
		
		starcount = 0;
		
		totalscore = 0;
		posScore = 0;
		secondScore = 0;
		
		// Stars come from the share of balls caught. With 10 balls, 7 caught gives 0.7 and 3
		// stars, and 4 gives 2 stars. 3 caught gives exactly 0.3, which is not above 0.3, so 1
		// star.
		if(((float)potBall/Maze.instance.NoOfBalls)>0.6f)
		{
			starcount = 3;
		}
		else if(((float)potBall/Maze.instance.NoOfBalls)>0.3f)
		{
			starcount = 2;
		}
		else
		{
			starcount = 1;
		}

		foreach (var t in objText)
		{
			t.SetActive(true);
		}
		yepobj.SetActive(false);
		
		StartCoroutine(ProcessScore());
	}
	private IEnumerator ProcessScore()
	{
		secondScore = Game.instance.timer;
		posScore = potBall * 5;


		if((posScore+Game.instance.timer) > 0)
			yield return new  WaitForSeconds(0.5f);

		if (AudioManager.instance.SoundFlag)
			GetComponent<AudioSource>().Play();

		// Each step adds 5 to the display and takes one ball off, so 8 balls animate up to 40,
		// matching posScore.
		while(potBall!=0)
		{
			totalscore += 5;
			
			levelScore.text = totalscore.ToString("000");
			
			potBall--;
			
			potScore.text = potBall.ToString("000");

			if (AudioManager.instance.SoundFlag)
				GetComponent<AudioSource>().pitch += 0.01f;
			
			yield return new WaitForSeconds(interval);
		}

		GetComponent<AudioSource>().Stop();
		potBall = 0;
		
		potScore.text = posScore.ToString("000");
		
		totalscore = posScore;
		levelScore.text = totalscore.ToString("000");
		
		if(secondScore > 0)
			yield return new WaitForSeconds(0.2f);

		if (AudioManager.instance.SoundFlag)
		{
			GetComponent<AudioSource>().pitch = 1f;
			GetComponent<AudioSource>().Play();
		}
		// Each remaining second adds 1 point while the shared timer counts down to zero. With 8
		// balls and 25 seconds left, the total ends at 40 + 25 = 65.
		while(Game.instance.timer!=0)
		{
			totalscore += 1;
			levelScore.text = totalscore.ToString("000");
			
			Game.instance.timer--;
			
			timeScore.text = (Game.instance.timer/60).ToString("00")+":"+(Game.instance.timer%60).ToString("00");
			if (AudioManager.instance.SoundFlag)
				GetComponent<AudioSource>().pitch += 0.02f;
			yield return new WaitForSeconds(interval+0.005f);
		}
		
		GetComponent<AudioSource>().Stop();
		Game.instance.timer = 0;
		timeScore.text = secondScore.ToString("000");
		
		totalscore = posScore + secondScore;
		
		levelScore.text = totalscore.ToString("000");
		
		// save score and star
		currLevel.ClearLevel(totalscore,starcount);

		yield return new WaitForSeconds(0.2f);

		highScore.text = "High Score : "+currLevel.levelScore.ToString("000");
		
		// disbale enable star
		for (int i = 0; i < currLevel.starCount; i++)
		{
			 this.stars[i].color = Color.white;
		}
		
		if (starcount > 0)
			AudioManager.instance.PlaySoundClip(AudioManager.instance.star);

		// button on
		btnMenu.interactable = true;
		btnLevel.interactable = true;
		btnShare.interactable = true;
		// On the last level the saved locks and cleared flags are reset and Restart stays
		// disabled. Next also stays off there, because GetNextLevel returned null.
		if(currLevel.levelIndex == LevelManager.LEVELSLIMIT)
		{
			ResetAll();
		}
		if(currLevel.levelIndex != LevelManager.LEVELSLIMIT)
		{
			btnRestart.interactable = true;
		}
		
		if (nextLevel!=null && !nextLevel.isLocked)
		{
			btnNext.interactable = true;
		}
		// Removing the source added in OnEnable lets the next enable add a fresh one.
		Destroy(GetComponent<AudioSource>());
		
	}

	private void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	/// <summary>
	/// Locks levels 2 onward again and clears every cleared flag, under the keys that Level reads.
	/// </summary>
	public void ResetAll()
	{
		for (int i = 1; i <= LevelManager.LEVELSLIMIT; i++)
		{
			string lvlname = Level.Prefix+i.ToString();
			
			if (i > 1)
				PlayerPrefs.SetInt(lvlname+"_Locked",1);
			
			PlayerPrefs.SetInt(lvlname+"_Cleared",0);
			
		}
		
	}
	public void ShareOnFB()
	{
		// Uses the saved best score, which ClearLevel has already updated, and hands the text to
		// GameManager.Share.
		var msg = "I have scored "+LevelManager.instance.currentLevel.levelScore+" in Level "+LevelManager.instance.currentLevel.levelIndex+". Can you beat that? Try it.";

		GameManager.instance.Share(msg);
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
