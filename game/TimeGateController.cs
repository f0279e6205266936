/*
 * Destroys itself once its Z falls below the controller's _destroyZValue. This check runs at Start
 * and then every 3 seconds. Each time the player car enters the trigger, it spawns
 * checkpointPrefab.
 */
using UnityEngine;
using System.Collections;

public class TimeGateController : MonoBehaviour {
	public GameObject checkpointPrefab;
	private GameController gameController;
	
	public virtual void Start() {
		gameController = GameObject.Find(". GameController").GetComponent("GameController") as GameController;
		StartCoroutine("KillCoroutine");	
	}
	
	public virtual IEnumerator KillCoroutine() {
		while (true) {
			if (transform.position.z < gameController._destroyZValue)
				Destroy(gameObject);
			yield return new WaitForSeconds (3);
		}
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		if (other.gameObject == gameController.PlayerCar) {
			// With no position or rotation given, the copy uses the prefab's own stored position
			// and rotation.
			Instantiate(checkpointPrefab);
		}
	}
}
