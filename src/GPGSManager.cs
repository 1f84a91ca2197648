using UnityEngine;

/// <summary>
/// Survives scene loads; the score and leaderboard calls are static and do nothing here.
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
	}

	public static void ShowLeaderboard()
	{
	}
}
