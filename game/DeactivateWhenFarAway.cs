/*
 * At Start, begins a loop that checks the Z distance to the player every 3 seconds. Once the gap
 * is more than 400, it deactivates this object and all its children.
 */
using UnityEngine;
using System.Collections;

public class DeactivateWhenFarAway : MonoBehaviour {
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
				// Deactivating the object also stops the coroutines running on it, so the loop
				// ends here.
				this.gameObject.SetActiveRecursively(false);
			}
		}
	}
}
