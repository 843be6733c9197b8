using UnityEngine;
using GameServices;

/// <summary>
/// Sign-in, leaderboard and achievements; the ids are set in the scene.
/// </summary>
public class PlayGameServicesHandler : MonoBehaviour {

	public static PlayGameServicesHandler Instance;

	public string str_LeaderboardId;
	// One id per achievement index 0-9, as CharacterUnlockConditions submits them.
	public string[] str_AchievementIds;

	PlayGamesClient _client = new PlayGamesClient();

	void Awake ()
	{
		Instance = this;
	}

	public bool IsSignedIn ()
	{
		return _client.IsAuthenticated;
	}

	/// <summary>
	/// Signs out when signed in, else signs in, and tells UIHandler to switch its label.
	/// </summary>
	public void OnSignInClick ()
	{
		if (IsSignedIn())
		{
			_client.SignOut();
			UIHandler.Instance.SignedOutResponse();
		}
		else
		{
			_client.Authenticate();
			UIHandler.Instance.SignedInResponse();
		}
	}

	public void ShowLeaderboard ()
	{
		_client.ShowLeaderboardUI();
	}

	public void ShowAchievements ()
	{
		_client.ShowAchievementsUI();
	}

	public void SubmitScore (int score)
	{
		_client.ReportScore(score,str_LeaderboardId);
	}

	public void SubmitAchievement (int index)
	{
		_client.UnlockAchievement(str_AchievementIds[index]);
	}
}
