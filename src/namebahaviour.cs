/*
 * Shows the title text and, once a run starts, lifts it until y exceeds 2, then disables the
 * object.
 */
using UnityEngine;

public class namebahaviour : MonoBehaviour {

	void Start () {
		guiText.fontSize = Screen.width * guiText.fontSize / 640;
		
		guiText.text = "Run! Capivara! Run!";
		Vector2 pos = transform.position;
		transform.position = pos;
		
	}
	
	void OnGUI () {
		Vector2 posOld = transform.position;
		
		if(posOld.y > 2f){
			gameObject.SetActive(false);
		}
		else if(PlayerBehaviour.inGame){
			// The rise is per OnGUI call, and OnGUI can run several times a frame, so the speed
			// depends on GUI event count.
			posOld.y = posOld.y + 0.01f;
		transform.position = posOld;
		}
		
	}
}
