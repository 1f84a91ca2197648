// Stand-in for the leaderboard service behind Unity's Social API: it keeps the best score of each
// board, answers true to each report, and prints the boards when they are shown.
namespace UnityEngine.SocialPlatforms
{
	public static class Social
	{
		private static readonly Dictionary<string, long> boards = new();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			boards[board] = Math.Max(score, boards.GetValueOrDefault(board));
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			foreach (KeyValuePair<string, long> board in boards)
				Console.WriteLine("Leaderboard " + board.Key + ": " + board.Value);
		}
	}
}
