/*
 * Works as a hold-to-boost button. Pressing on this collider turns on the player car's boost flag
 * and boost trail, and releasing turns both off again.
 */
using UnityEngine;

public class BoostButtonScript : MonoBehaviour {
	public PlayerCarControllerC player;
	
	private bool buttonDown ;//so that we can perform the appropriate operation
	private Camera mainCamera;
	
	public virtual void OnMouseDown() {
		player.isBoosting = true;
		player.boostTrail.enabled = true;
	}
	
	public virtual void OnMouseUp() {
		player.isBoosting = false;
		player.boostTrail.enabled = false;
	}
	
	public virtual void Start() {
		buttonDown = false;
		// Needs an object tagged MainCamera, because a null result makes the next line throw.
		GameObject cam = GameObject.FindWithTag("MainCamera");
		mainCamera = cam.GetComponent(typeof(Camera)) as Camera;
	}
}
