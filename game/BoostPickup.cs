/*
 * When the player's car enters this trigger, the pickup gives it boostToAdd boosts and then
 * destroys itself. Any other collider is ignored.
 */
using UnityEngine;

public class BoostPickup : MonoBehaviour {
	public int boostToAdd = 5;
	private PlayerCarControllerC playerCar;
	
	public virtual void Start() {
		// Finds the controller by this exact object name. If no object has that name, Find returns
		// null and this line throws.
		GameController gController = GameObject.Find(". GameController").GetComponent("GameController") as GameController;
		playerCar = gController.PlayerCar.GetComponent (typeof(PlayerCarControllerC)) as PlayerCarControllerC;
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		if (other.gameObject == playerCar.gameObject) {
			playerCar.addBoost(boostToAdd);
			Destroy(gameObject);
		}
	}
}
