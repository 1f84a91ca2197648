using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Survives scene loads; the static calls report a score to the leaderboard and show the board.
/// </summary>
public class GPGSManager : MonoBehaviour {

	private static string leaderboardID = string.Empty;		// Set here yours

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}

	void Start () {

	}

	public static void SubmitScore(int score)
	{
		Social.ReportScore(score, leaderboardID, success => { });
	}

	public static void ShowLeaderboard()
	{
		SubmitScore(PlayerPrefs.GetInt("TotalScoreLB",0));
		Social.ShowLeaderboardUI();
	}
}
