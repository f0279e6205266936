/*
 * Drives a traffic car along its own forward axis at a fixed height. Each Update first calls
 * ComputeCurrentSpeed, which slows the car when a raycast finds something on layer 8 ahead. The
 * car destroys itself once it is more than 200 units from the player along Z.
 */
using UnityEngine;

public class CarScript : MonoBehaviour {
	public float carSpeed  = -1;
	public float raycastInterval = 0.3f;
	
	private Rigidbody body;
	private GameController gameController;
	private Transform myTransform;
	private float currentSpeed;
	public GUISkin guiSkin;
	public int bonusPoints = 0;
	
	public virtual void Start() {
		// Any negative carSpeed, including the default of -1, means a random speed. The int
		// overload of Random.Range returns 30 to 59.
		if (!(carSpeed >= 0))
			carSpeed = Random.Range(30, 60);
		body = GetComponent(typeof(Rigidbody)) as Rigidbody;
		gameController = GameObject.Find(". GameController").GetComponent("GameController") as GameController;
		myTransform = transform;
		
		currentSpeed = carSpeed;
	}
	
	public virtual void RaycastCoprocessor() {
		
	}
	
	public virtual void DestroyCarScript() {
		Destroy(this);
	}
	
	public virtual void ComputeCurrentSpeed() {
		currentSpeed = carSpeed;
		
		// Check if there is anything blocking the path
		Vector3 forward = myTransform.TransformDirection (Vector3.forward);
		// The ray reaches five times the car's Z scale, so the check scales with the car's length.
		float myRayCastLength  = myTransform.localScale.z * 5.0f;
		RaycastHit hit;
		hit = new RaycastHit();
		float minDist = 10.0f;
		float maxDist = 5.0f;
		// A mask of 1 << 8 makes the ray hit colliders on layer 8 only.
		int layerMask = 1 << 8;
		if (Physics.Raycast (myTransform.position, forward, out hit, myRayCastLength, layerMask)) {
			// Converts the hit distance into car lengths, so the thresholds below stay the same
			// for cars of any size.
			float scaleDist  = hit.distance / myTransform.localScale.z;
			if (scaleDist < minDist) {
				// Maps scaleDist onto 0..1 between maxDist (5) and minDist (10). A distance of 5
				// or less gives zero or a negative lerp, and the clamp below turns that into a
				// full stop.
				float lerp = (scaleDist - maxDist) / (minDist - maxDist);
				currentSpeed = currentSpeed * 0.0f + (carSpeed * (1.0f - 0.0f)) * lerp;
				if (currentSpeed < 0)
					currentSpeed = 0;
			}
		}
	}
	
	public virtual void Update () {
		if (Mathf.Abs(myTransform.position.z - gameController.playerTransform.position.z) > 200) {
			Destroy(gameObject);
		}
		ComputeCurrentSpeed();
		// Pins the car at y = 4.2 every frame before moving it, so the car cannot drift up or
		// down.
		float fixHeight = 4.2f;
		Vector3 position = myTransform.position;
		position.y = fixHeight;
		myTransform.position = position;
		myTransform.Translate(0, 0, currentSpeed * Time.deltaTime);
	}
}
