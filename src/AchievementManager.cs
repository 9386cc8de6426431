/*
 * Game Center: sign-in, and the totals reported to a leaderboard each: the last run's distance, the
 * distance of all runs and the donuts thrown. The totals are kept in PlayerPrefs between runs.
 */
using UnityEngine;

public static class AchievementManager {
	
	public static bool authenticated = false;
	public static int distance;
	public static int cumulativeDistance;
	public static int totalDonuts;
	
	public static void Authenticate() {
		Social.localUser.Authenticate(success => {
			authenticated = success;
			Debug.Log("Game Center signed in: " + success);
		});
	}
	
	public static void LoadAllScores() {
		distance = PlayerPrefs.GetInt("distance");
		cumulativeDistance = PlayerPrefs.GetInt("cumulativeDistance");
		totalDonuts = PlayerPrefs.GetInt("totalDonuts");
	}
	
	public static void ReportAll() {
		Social.ReportScore(distance, "distance", Reported);
		Social.ReportScore(cumulativeDistance, "cumulativeDistance", Reported);
		Social.ReportScore(totalDonuts, "totalDonuts", Reported);
	}
	
	private static void Reported(bool success) {
		if(!success) {
			Debug.Log("Score not reported");
		}
	}
	
	public static void SaveAllScores() {
		PlayerPrefs.SetInt("distance", distance);
		PlayerPrefs.SetInt("cumulativeDistance", cumulativeDistance);
		PlayerPrefs.SetInt("totalDonuts", totalDonuts);
	}
	
	public static void ResetAll() {
		distance = 0;
		cumulativeDistance = 0;
		totalDonuts = 0;
	}
}
