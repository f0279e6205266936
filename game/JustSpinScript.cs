/*
 * Turns the object about its Y axis by -25 degrees per second, scaled by frame time.
 */
using UnityEngine;

public class JustSpinScript : MonoBehaviour {

	public virtual void Update () {
		transform.Rotate(0, -Time.deltaTime * 25.0f, 0);
	}
}
