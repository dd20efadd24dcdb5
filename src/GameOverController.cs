/*
 * Shows a one-line game-over message once per death, chosen from the shared score state, and
 * clears it while the player is alive. OnGUI recomputes specialcase each call. It then fills the
 * text only while the text is empty, so the message picked on the first call after a death stays
 * until lifeLoss goes false and blanks it.
 */
using UnityEngine;

public class GameOverController : MonoBehaviour {
	
	public int RandomMIN;
	public int RandomMax;
	
	public int FraseEscolhida;
	
	public string frase1,frase2,frase3,frase4,frase5;
	
	public string specialZero;
	public string specialHigh;
	
	
	public bool specialcase;

	void Start () {

		guiText.text = string.Empty;
		// The authored font size is scaled for a 640-pixel-wide screen; at 1280 wide, a size of 20
		// becomes 40.
		guiText.fontSize = Screen.width * guiText.fontSize / 640;
}

	void OnGUI () {

		if(ScoreController.Score == 0 ||ScoreController.NewHighScorenotification){
		specialcase = true;
		}
		
		else{
		specialcase = false;
		}
		
		if(PlayerBehaviour.lifeLoss == true && guiText.text == string.Empty) {
			guiText.font.material.color = Color.white;
			
			if(specialcase){
			
			if(ScoreController.Score == 0){
			guiText.text = specialZero;	
			}
			// When the score is zero and a new high score is flagged together, specialHigh wins
			// because it is assigned second.
			if(ScoreController.NewHighScorenotification){
			guiText.text = specialHigh;	
			}
			}
			
			
			else{
			// Random.Range with ints excludes the upper bound, so RandomMax must be one past the
			// last case wanted. A roll outside 1 to 6 leaves the text empty, so the next OnGUI
			// call rolls again.
			FraseEscolhida = Random.Range(RandomMIN,RandomMax);

			switch(FraseEscolhida) {
			case 1 : 
			guiText.text = frase1;
			break;
			
			case 2 : 
			guiText.text = frase2;
			break;

			case 3 : 
			guiText.text = frase3;
			break;
			
			case 4 : 
			guiText.text = frase4;
			break;
			
			case 5 : 
			guiText.text = frase5;
			break;
			
			case 6 : 
			guiText.text = frase3;
			break;
			
			}
			
			}
		}

		if(PlayerBehaviour.lifeLoss == false) {
			guiText.text = string.Empty;
			guiText.font.material.color = Color.white;
		}
	}
}
