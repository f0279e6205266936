/*
 * Every LateUpdate, copies the selected world axes of targetTransform onto this object. Because
 * this runs after Update, it picks up the target's movement from the same frame. Axes that are not
 * selected keep their own values.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {
	/// <summary>
	/// Must be assigned. A missing target throws as soon as any follow axis is enabled.
	/// </summary>
	public Transform targetTransform;
	public bool followX = true;
	public bool followY = true;
	public bool followZ = true;
	private Transform myTransform;
	
	public virtual void Start () {
		myTransform = this.transform;
	}

	public virtual void LateUpdate () {
		if (followX) {
			Vector3 position = myTransform.position;
			position.x = targetTransform.position.x;
			myTransform.position = position;
		}
		if (followY) {
			Vector3 position = myTransform.position;
			position.y = targetTransform.position.y;
			myTransform.position = position;
		}
		if (followZ) {
			Vector3 position = myTransform.position;
			position.z = targetTransform.position.z;
			myTransform.position = position;
		}
	}
}
