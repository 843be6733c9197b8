// Stand-in for the game services SDK (no server): it signs in and out, keeps the best score per
// leaderboard and the unlocked achievements while signed in, and its screens print them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServices
{
	public class PlayGamesClient
	{
		Dictionary<string, long> bestScores = new Dictionary<string, long>();
		SortedSet<string> achievements = new SortedSet<string>();

		public bool IsAuthenticated { get; private set; }

		public void Authenticate () { SetSignedIn(true); }
		public void SignOut () { SetSignedIn(false); }

		void SetSignedIn (bool value)
		{
			IsAuthenticated = value;
			Console.WriteLine("Game services: signed " + (value ? "in" : "out"));
		}

		public void ReportScore (long score, string leaderboardId)
		{
			if (!IsAuthenticated)
				return;
			Console.WriteLine("Game services: score " + score + " on " + leaderboardId);
			if (!bestScores.TryGetValue(leaderboardId, out long best) || score > best)
				bestScores[leaderboardId] = score;
		}

		public void UnlockAchievement (string achievementId)
		{
			if (IsAuthenticated && achievements.Add(achievementId))
				Console.WriteLine("Game services: " + achievementId + " unlocked");
		}

		public void ShowLeaderboardUI () { Show("leaderboards", bestScores.Select(p => p.Key + " " + p.Value)); }
		public void ShowAchievementsUI () { Show("achievements", achievements); }

		void Show (string screen, IEnumerable<string> lines)
		{
			Console.WriteLine("Game services: " + screen + ": " + (IsAuthenticated ? string.Join(", ", lines) : "sign in first"));
		}
	}
}
