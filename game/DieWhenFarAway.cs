/*
 * Every 3 seconds after Start, checks the Z distance to the player and destroys this object once
 * the gap is more than 400. The first check only happens after the first wait.
 */
using UnityEngine;
using System.Collections;

public class DieWhenFarAway : MonoBehaviour {
	private GameController gameController;
	private Transform myTransform;
	
	public virtual void Start() {
		gameController = GameObject.Find(". GameController").GetComponent("GameController") as GameController;
		myTransform = transform;
		StartCoroutine("KillCoroutine");
	}
	
	public virtual IEnumerator KillCoroutine () {
		while (true) {
			yield return new WaitForSeconds (3);
			if (Mathf.Abs(myTransform.position.z - gameController.playerTransform.position.z) > 400) {
				Destroy(gameObject);
			}
		}
	}
}
