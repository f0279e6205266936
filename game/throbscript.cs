/*
 * Turns the object to face the main camera every frame, then tilts it 90 degrees about its own X
 * axis.
 */
using UnityEngine;

public class throbscript : MonoBehaviour {
	public float t;
	private Transform myTransform;
	
	public virtual void Start() {
		myTransform = transform;
	}
	
	public virtual void Update() {
		myTransform.LookAt(Camera.main.transform);
		myTransform.Rotate(90, 0, 0);
	}
}
