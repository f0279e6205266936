/*
 * Blinks one of four indicator objects and keeps its own Z matched to followObject. setBlinkMode
 * hides every indicator, picks the one for the new mode and restarts Blink. Blink then toggles
 * that object's active flag every quarter second until no object is selected.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// None, and any value not listed in the switch, selects no indicator and so stops the blinking.
/// </summary>
public enum blinkMode {
	None,
	Health,
	Boost,
	Danger,
	TimeWarp,
}

public class PickupIndicatorController : MonoBehaviour {
	public GameObject healthIndicator;
	public GameObject boostIndicator;
	public GameObject dangerIndicator;
	public GameObject timeIndicator;
	
	public GameObject followObject;
	private GameObject blinkObject;
	private Transform myTransform;
	private Transform followTransform;
	
	/// <summary>
	/// Starts with every assigned indicator hidden. Since blinkObject is still null, the Blink
	/// started here ends on its first pass.
	/// </summary>
	public virtual void Awake() {
		if (healthIndicator)
			healthIndicator.active = false;
		if(boostIndicator)
			boostIndicator.active = false;
		if (dangerIndicator)
			dangerIndicator.active = false;
		if (timeIndicator)
			timeIndicator.active = false;
		myTransform = transform;
		StartCoroutine("Blink");
	}
	
	public virtual void setBlinkMode(blinkMode newMode) {
		if (healthIndicator)
			healthIndicator.active = false;
		if(boostIndicator)
			boostIndicator.active = false;
		if (dangerIndicator)
			dangerIndicator.active = false;
		if (timeIndicator)
			timeIndicator.active = false;
		switch (newMode) {
			case blinkMode.Health:
				blinkObject = healthIndicator;
				break;
			case blinkMode.Boost:
				blinkObject = boostIndicator;
				break;
			case blinkMode.Danger:
				blinkObject = dangerIndicator;
				break;
			case blinkMode.TimeWarp:
				blinkObject = timeIndicator;
				break;
			default:
				blinkObject = null;
				break;
		}
		// Stopping before starting leaves only one Blink loop running, so the 0.25 second rhythm
		// stays regular after each mode change.
		StopCoroutine("Blink");
		StartCoroutine("Blink");
	}
	
	public virtual void Update() {
		if (followObject) {
			// Caches the transform on first use. If followObject is later replaced, this keeps
			// following the old transform.
			if (!followTransform)
				followTransform = followObject.transform;
			Vector3 position = myTransform.position;
			position.z = followTransform.position.z;
			myTransform.position = position;
		}
	}
	
	public virtual IEnumerator Blink() {
		while (true) {
			// A null selection ends this coroutine; setBlinkMode starts it again.
			if (!blinkObject)
				break;
			// Every indicator is off after a mode change, so the first toggle shows the new one
			// right away.
			blinkObject.active = !blinkObject.active;
			yield return new WaitForSeconds (0.25f);
		}
	}
}
