/*
 * Shows the high score only while the player is dead, switching to yellow "New High Score" wording
 * when the new-high flag is set, and blanks the text while alive.
 */
using UnityEngine;

public class highscoreshow : MonoBehaviour {

	void Start () {

		guiText.text = string.Empty;
		guiText.fontSize = Screen.width * guiText.fontSize / 640;
		
	}
	
	void OnGUI () {
		
		if(PlayerBehaviour.lifeLoss == true && ScoreController.NewHighScorenotification == false){
			guiText.font.material.color = Color.white;
			guiText.text = "High Score: " + ScoreController.highScore;
		
		}
		
		if(PlayerBehaviour.lifeLoss == true && ScoreController.NewHighScorenotification == true){
			guiText.font.material.color = Color.yellow;
			guiText.text = "New High Score: " + ScoreController.highScore;
		
		}
		
		if(PlayerBehaviour.lifeLoss == false){
			guiText.text = string.Empty;
		}
		
	}
}
