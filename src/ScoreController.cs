using UnityEngine;

public class ScoreController : MonoBehaviour {

	public static int Score;
	public static int highScore;
	public static bool NewHighScorenotification;
	/// <summary>
	/// One-shot latch for the game-over check, reset with PlayerBehaviour's latches by its Reset.
	/// </summary>
	public static int iscore;

	void Update () {
		Score = PlayerBehaviour.pontosPlayer;
		// Reread every frame, so resetHighScore shows at once.
		highScore = PlayerPrefs.GetInt("HighScore");
		if(PlayerBehaviour.lifeLoss == true && iscore == 0){
			if(Score > highScore){
				highScore = Score;
				PlayerPrefs.SetInt("HighScore",highScore);
				PlayerPrefs.Save();
				NewHighScorenotification = true;
			}
			iscore = iscore + 1;
		}
	}
}
