/*
 * Starts achievement service authentication as soon as this object wakes.
 */
using UnityEngine;

public class StartGameCenterAuth : MonoBehaviour {
	
	void Awake () {
		AchievementManager.Authenticate();
	}
}
