/*
 * When the player's car enters this trigger, the pickup passes healthAddPercent (0.5 by default)
 * to addHealthPercent and then destroys itself.
 */
using UnityEngine;

public class HealthPickup : MonoBehaviour {
	public float healthAddPercent = 0.5f;
	private PlayerCarControllerC playerCar;
	
	public virtual void Start() {
		GameController gController = GameObject.Find(". GameController").GetComponent("GameController") as GameController;
		// Gets the component by its string name. If the component is missing, playerCar is null
		// and the trigger check throws.
		playerCar = gController.PlayerCar.GetComponent ("PlayerCarControllerC") as PlayerCarControllerC;
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		if (other.gameObject == playerCar.gameObject) {
			playerCar.addHealthPercent(healthAddPercent);
			Destroy(gameObject);
		}
	}
}
