/*
 * Labels the leaderboard entry on the game-over screen and appends a login note after
 * PlayerBehaviour records a failed authentication in tryedlog.
 */
using UnityEngine;

public class leaderboardscript : MonoBehaviour {
	
	public static bool tryedlog;

	void Start () {
		// Cleared here and by PlayerBehaviour.Reset, so the login note lasts until the next run.
		tryedlog = false;

		guiText.text = string.Empty;
		guiText.fontSize = Screen.width * guiText.fontSize / 640;

	}
	void OnGUI () {

		if(PlayerBehaviour.lifeLoss == true){
			
			if(tryedlog == false){
			guiText.text = "leaderboard";
			}
			
			if(tryedlog == true){
			guiText.text = "leaderboards (need login)";
			}
			
			
		}
		else{
			guiText.text = string.Empty;
		}
		
	}
}
