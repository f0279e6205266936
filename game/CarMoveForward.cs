/*
 * Slides a car model along its local X axis every frame. The car whose carID matches the
 * selector's currentLevel eases toward x = 23, and all other cars ease back to x = 11.
 */
using UnityEngine;

public class CarMoveForward : MonoBehaviour {
	public int carID;
	LevelSelectObject carSelector;
	float vel;
	
	public virtual void Start() {
		carSelector = GameObject.Find("CarSelector").GetComponent(typeof(LevelSelectObject)) as LevelSelectObject;
	}
	
	public virtual void Update () {
		if (carSelector.currentLevel == carID) {
			// SmoothDamp keeps its velocity in vel across frames, so a selection change partway
			// through a slide carries on smoothly. The smoothing time is about 0.6 seconds.
			float newX = Mathf.SmoothDamp(transform.localPosition.x, 	23, ref vel, 0.6f);
			Vector3 localPos = transform.localPosition;
			localPos.x = newX;
			transform.localPosition = localPos;
		} else {
			float newX = Mathf.SmoothDamp(transform.localPosition.x, 	11, ref vel, 0.6f);
			Vector3 localPos = transform.localPosition;
			localPos.x = newX;
			transform.localPosition = localPos;
		}
	}
}
