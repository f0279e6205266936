using UnityEngine;

/// <summary>
/// The player's car: it drives forward once started, steers with the device's tilt, boosts while the
/// boost button is held, and loses health in crashes into traffic until the run ends.
/// </summary>
public class PlayerCarControllerC : MonoBehaviour {
	public float forwardSpeed = 60;
	public float steerSpeed = 30;
	public float boostSpeed = 40;
	public float boostDuration = 1; //seconds of boosting that use up one boost
	public int BoostCount = 0;
	public int MaxBoost = 10;
	public float Health = 100;
	public float MaxHealth = 100;
	public float crashDamage = 25;
	public int TransformCount = 0;
	public bool isBoosting;
	public bool canBoost;
	public TrailRenderer boostTrail;
	public PickupIndicatorController pickupIndicator;
	
	private bool driving;
	private bool crashed;
	private float boostLeft;
	private GameController gameController;
	private GlobalScore globalScore;
	
	public virtual void Start() {
		gameController = GameObject.Find(". GameController").GetComponent("GameController") as GameController;
		globalScore = gameController.globalScore;
		boostLeft = boostDuration;
	}
	
	public virtual void StartDriving() {
		driving = true;
	}
	
	public virtual void Update() {
		if (!driving)
			return;
		float speed = forwardSpeed;
		if (isBoosting && canBoost && BoostCount > 0) {
			speed += boostSpeed;
			boostLeft -= Time.deltaTime;
			if (boostLeft <= 0) {
				BoostCount--;
				boostLeft += boostDuration;
			}
		}
		transform.Translate(Input.acceleration.x * steerSpeed * Time.deltaTime, 0, speed * Time.deltaTime);
	}
	
	public virtual void addBoost(int boosts) {
		BoostCount = System.Math.Min(BoostCount + boosts, MaxBoost);
		if (pickupIndicator)
			pickupIndicator.setBlinkMode(blinkMode.Boost);
	}
	
	public virtual void addHealthPercent(float percent) {
		Health = Mathf.Min(Health + percent * MaxHealth, MaxHealth);
		if (pickupIndicator)
			pickupIndicator.setBlinkMode(blinkMode.Health);
	}
	
	/// <summary>A crash into a traffic car costs health and wrecks the car for a kill and its bonus.</summary>
	public virtual void OnCollisionEnter(Collision collision) {
		CarScript car = collision.gameObject.GetComponent(typeof(CarScript)) as CarScript;
		if (!car || crashed)
			return;
		globalScore.AddKill(car.bonusPoints);
		car.DestroyCarScript();
		Health = Mathf.Max(Health - crashDamage, 0);
		if (Health <= 0) {
			crashed = true;
			driving = false;
			gameController.GameOver();
		}
	}
}
