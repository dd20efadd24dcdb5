/*
 * Moves an obstacle or life pickup along x by the shared speed rate, credits its ScoreValue when
 * it leaves past x = -11 while the player is alive, and decrements the shared live-obstacle count
 * on exit.
 */
using UnityEngine;

public class ObstacleBehaviour : MonoBehaviour {

	public float speed;
	public int ScoreValue;
	public bool isLife;
	
	void Update () {
		
		// killrocks is set on Reset, which zeroes rockAlive, so every live obstacle just disables itself.
		if(PlayerBehaviour.killrocks){
			gameObject.SetActive(false);
			return;
		}
		
		if(isLife == true){
			// A life pickup stays in place until the player has been pushed back to x <= -2.5, and
			// only then scrolls in.
			if(PlayerBehaviour.positionX <= -2.5){
		transform.position += new Vector3((speed*PlayerBehaviour.SpeedRate),0,0) * Time.deltaTime;
			}
			else{
		transform.position += new Vector3(0,0,0) * Time.deltaTime;
			}
		}
		else{
			transform.position += new Vector3(speed*PlayerBehaviour.SpeedRate,0,0) * Time.deltaTime;
		}
		// rockAlive is decremented whether or not the player is alive. Points are only added while
		// lifeLoss is false.
		if (this.transform.position.x < -11f) {
						if (PlayerBehaviour.lifeLoss == false) {
								PlayerBehaviour.pontosPlayer += ScoreValue;
						}
						PlayerBehaviour.rockAlive -= 1;
						gameObject.SetActive (false);
				}
	}

}
