/*
 * Drifts a cloud along x at a speed picked on each enable, scaled by the shared speed rate, and
 * disables it once x drops below -12.
 */
using UnityEngine;

public class CloudBehaviour : MonoBehaviour {

	public float minspeed, maxspeed, speed;

	void OnEnable () {
		speed = Random.Range(minspeed, maxspeed);
	}
	
	void Update () {
		transform.position += new Vector3(speed*PlayerBehaviour.SpeedRate,0,0) * Time.deltaTime;
		if (this.transform.position.x < -12f) {

			gameObject.SetActive(false);
		}
	}
	
}
