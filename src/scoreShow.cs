/*
 * Shows the live score during a run and blanks it otherwise.
 */
using UnityEngine;

public class scoreShow : MonoBehaviour {

	void Start () {

		guiText.font.material.color = Color.white;
		guiText.fontSize = Screen.width * guiText.fontSize / 640;
		
	}
	
	void Update () {
		// Refreshes the text from Update as well as on GUI events.
		OnGUI();
	}
	void OnGUI () {

		if(PlayerBehaviour.lifeLoss == false && PlayerBehaviour.inGame == true){
			guiText.text = "Score: " + ScoreController.Score;
		}
		else{
			guiText.text = string.Empty;
		}
		
	}
}
