/*
 * Adds up the scores that each level button reports, shows the total and saves it under
 * "TotalScoreLB" for the leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelScreen : MonoBehaviour {

	public Text textTotalScore;


	private int totalScore;

	public void SetTotalScore(int score)
	{
		totalScore+=score;

		textTotalScore.text = "Total Score: "+totalScore.ToString("000");

		PlayerPrefs.SetInt("TotalScoreLB",totalScore);
	}

	public void OnMenu()
	{
		Application.LoadLevel("Menu");
	}
}
