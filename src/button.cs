/*
 * Acts as a world-space button: while the mouse is held over this object's collider, it broadcasts
 * MethodToCall to target. Each of the four flags enables it for one game state, read from
 * PlayerBehaviour's static flags. The checks are independent, so when two enabled states hold at
 * once, the message is sent twice in that frame.
 */
using UnityEngine;

public class button : MonoBehaviour {
	
	public GameObject target;
	public string MethodToCall;
	public bool OnIngameFalse = false;
	public bool OnInGame = false;
	public bool OnLifeLoss = false;
	public bool OnLifeLossFalse = false;
	
	void Start () {
	}

	void Update () {
		// Without a collider, this logs every frame and does nothing else.
		if(!collider){
			Debug.Log("need collider");
			return;
		}
		// The press in world space, at the depth of the collider's bounds.
		Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		mouse.z = collider.bounds.center.z;
		if(!PlayerBehaviour.inGame && OnIngameFalse == true){
			// GetMouseButton is true on every frame the button is held, so the method is broadcast
			// each frame while pressed, not once per tap.
			if(Input.GetMouseButton(0)){
				
				if(collider.bounds.Contains(mouse)){
					
					// BroadcastMessage calls the method on target and all its children.
					target.BroadcastMessage(MethodToCall);
				}
			}
		}
		if(PlayerBehaviour.inGame && OnInGame == true){
			if(Input.GetMouseButton(0)){
				
				if(collider.bounds.Contains(mouse)){
					
					target.BroadcastMessage(MethodToCall);
				}
			}
		}
		if(PlayerBehaviour.lifeLoss && OnLifeLoss == true){
			if(Input.GetMouseButton(0)){
				
				if(collider.bounds.Contains(mouse)){
					
					target.BroadcastMessage(MethodToCall);
				}
			}
		}
		if(!PlayerBehaviour.lifeLoss && OnLifeLossFalse == true){
			if(Input.GetMouseButton(0)){
				
				if(collider.bounds.Contains(mouse)){
					
					target.BroadcastMessage(MethodToCall);
				}
			}
		}
		
	}
}
