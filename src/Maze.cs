/*
 * Root of a level's maze prefab. Start counts the child balls, hides every child time bonus and
 * turns on tilt physics through PlayerController. Ball updates ballcatch and reads the counts
 * through the static instance. OnGameStop turns physics off and removes the ball rigidbodies so
 * the balls stop moving.
 */
using UnityEngine;
using System.Collections.Generic;

public class Maze : MonoBehaviour {

	public static Maze instance;
	
	[HideInInspector]
	public int time_to_finish_in_Second;
	[HideInInspector]
	public int NoOfBalls;
	[HideInInspector]
	public int ballcatch;
	[HideInInspector]
	public int balltoshowbonus;
	private List<TimeBonus> timebouns;
	[HideInInspector]
	public bool isContainBonus;
	void Start ()
	{
		// instance
		instance  = this;

		// get maze detail
		GetMazeDetail();

		// disable sleep mode
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// enable game physics
		PlayerController.isGameRunning = true;

	}

	private void GetMazeDetail()
	{
		time_to_finish_in_Second = 80 + LevelManager.instance.currentLevel.levelIndex * 10;

		isContainBonus = false;

		// get ball count 
		NoOfBalls = 0;
		ballcatch = 0;
		balltoshowbonus = 0;

		Ball[] balls = gameObject.GetComponentsInChildren<Ball>();
		NoOfBalls = balls.Length;

		// get no of time bonus
		timebouns = new List<TimeBonus>();
		
		TimeBonus[] bonuses = transform.GetComponentsInChildren<TimeBonus>();

		foreach (TimeBonus item in bonuses)
		{
			timebouns.Add(item);
			item.Hide();
		}

		if(timebouns.Count>0)
		{
			isContainBonus = true;
			// Bonuses appear once a fifth of the balls, rounded up, are caught. 7 balls give 1.4,
			// which rounds to 2, so the second catch shows them.
			balltoshowbonus = Mathf.CeilToInt(NoOfBalls*0.2f);
		}
	}

	public static void OnGameStop()
	{
		PlayerController.isGameRunning = false;

		Ball[] balls = instance.gameObject.GetComponentsInChildren<Ball>();

		foreach (var item in balls)
		{
			Destroy(item.gameObject.GetComponent<Rigidbody2D>());
		}
	}
	
	public void ShowBonus()
	{
		foreach (var item in timebouns)
		{
			item.Show();
		}
	}
}
