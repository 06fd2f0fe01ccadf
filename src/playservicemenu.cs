using UnityEngine;

/// <summary>
/// Signs the player in to the games service at Start; unlocks achievements and posts leaderboard
/// scores.
/// </summary>
public class playservicemenu : MonoBehaviour {

	void Start () {
		Social.localUser.Authenticate(success => { print("Signed in: " + success); });
	}

	public void UnlockAchievement (string id) {
		InGameAchivementer.UnlockAchievement(id);
	}

	public void AddScoreToLeaderboard (string id, long score) {
		if (Social.localUser.authenticated)
		{
			Social.ReportScore(score, id, success => { });
		}
	}
}
