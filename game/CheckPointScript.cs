/*
 * Destroys its game object when something calls animationDone.
 */
using UnityEngine;

public class CheckPointScript : MonoBehaviour {
	public virtual void animationDone() {
    	Destroy(gameObject);
	}
}
