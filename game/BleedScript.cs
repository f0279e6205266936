/*
 * Plays one burst from the assigned particle emitter each time this object's collider hits
 * something.
 */
using UnityEngine;

public class BleedScript : MonoBehaviour {
	public ParticleEmitter emitter;
	
	public virtual void OnCollisionEnter(Collision collisionInfo) {
		emitter.Emit();
	}
}
