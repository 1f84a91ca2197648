/*
 * Runs the level countdown and shows the clear or fail panel. Ball, the pause code and the result
 * screens reach it through the static instance, so Start must run before those static calls. Both
 * end paths cancel the countdown and stop the maze.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game : MonoBehaviour {

	public static Game instance;
	public GameObject objPause;
	
	public GameObject objClear;
	public GameObject objFail;
	
	public Text txtTimer;
	public Text txtTitle;
	
	public int timer;


	private void Start()
	{
		instance = this;
		
		Time.timeScale = 1;
		
		// Level 3, for example, starts with 80 + 30 = 110 seconds, shown as 01:50.
		timer = 80 + LevelManager.instance.currentLevel.levelIndex*10;

		txtTimer.text = "Time : "+(timer/60).ToString("00")+":"+(timer%60).ToString("00");

		txtTitle.text = "Level "+LevelManager.instance.currentLevel.levelIndex;

		InvokeRepeating("TimerCountDown",1,1);

	}
	void TimerCountDown()
	{
		timer--;
		txtTimer.text = "Time : "+(timer/60).ToString("00")+":"+(timer%60).ToString("00");

		if(timer == 0)
		{
			GameFail("You've run out of Time!");
		}
	}
	public void AddTime(int sec)
	{
		timer += sec;
	}
	
	public static void GameFail(string msg)
	{
		instance.CancelInvoke("TimerCountDown");
		instance.objFail.SetActive(true);
		instance.objFail.SendMessage("SetMsg",msg);
		Maze.OnGameStop();
	}
	public static void GameClear()
	{
		instance.objClear.SetActive(true);
		instance.CancelInvoke("TimerCountDown");
		Maze.OnGameStop();
	}
}
