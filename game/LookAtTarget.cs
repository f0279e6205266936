/*
 * Turns this object to face target every frame, and does nothing while target is unset.
 */
using System;
using UnityEngine;

[Serializable]
public class LookAtTarget : MonoBehaviour
{
	public Transform target;

	private Transform myTransform;

	public virtual void Start()
	{
		myTransform = transform;
	}

	public virtual void Update()
	{
		if (target)
		{
			myTransform.LookAt(target);
		}
	}
}
