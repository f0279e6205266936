/*
 * At Start, deactivates the object and its children if its world Z is below 30.
 */
using UnityEngine;

public class DeactivateWhenTooCloseAtStart : MonoBehaviour {
	
	public virtual void Start() {
		if (transform.position.z < 30) {
			gameObject.SetActiveRecursively(false);
		}
	}
}
