/*
 * Shows score and high score only while the player is dead, in yellow with "New" when a new high
 * score is flagged. The BoxCollider is switched on only while this text shows.
 */
using UnityEngine;

public class gameOVerScore : MonoBehaviour {

	void Start () {

		guiText.text = string.Empty;
		guiText.fontSize = Screen.width * guiText.fontSize / 640;
		
	}
	
	void OnGUI () {
		
		if(PlayerBehaviour.lifeLoss == true && ScoreController.NewHighScorenotification == false){
			GetComponent<BoxCollider>().enabled = true;
			guiText.font.material.color = Color.white;
			guiText.text = "Score: " + ScoreController.Score + " // High Score: " + ScoreController.highScore;
		
		}
		
		if(PlayerBehaviour.lifeLoss == true && ScoreController.NewHighScorenotification == true){
			GetComponent<BoxCollider>().enabled = true;
			guiText.font.material.color = Color.yellow;
			guiText.text = "Score: " + ScoreController.Score + " // New High Score: " + ScoreController.highScore;
		
		}
		
		if(PlayerBehaviour.lifeLoss == false){
			guiText.text = string.Empty;
			// The collider is off whenever the player is alive, so hits on this object register
			// only on the game-over screen.
			GetComponent<BoxCollider>().enabled = false;
		}
		
	}
}
