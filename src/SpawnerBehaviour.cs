using UnityEngine;

/// <summary>
/// Puts the next inactive obstacle of its pool at its own position every interval while enabled.
/// </summary>
public class SpawnerBehaviour : MonoBehaviour {

	public GameObject[] pool;
	public float interval;
	private float timer;

	void OnEnable () {
		timer = 0;
	}

	void Update () {
		timer += Time.deltaTime;
		if(timer < interval){
			return;
		}
		timer = 0;
		// After Reset every live obstacle has had an Update with killrocks set, so both flags clear.
		if(PlayerBehaviour.trapReset){
			PlayerBehaviour.killrocks = false;
			PlayerBehaviour.trapReset = false;
		}
		foreach(GameObject obstacle in pool){
			if(!obstacle.activeSelf){
				obstacle.transform.position = transform.position;
				obstacle.SetActive(true);
				PlayerBehaviour.rockAlive += 1;
				return;
			}
		}
	}
}
