/*
 * Writes the alpha field into the material colour's alpha every frame, leaving its RGB untouched.
 */
using System;
using UnityEngine;

[Serializable]
public class MaterialAnimate : MonoBehaviour
{
	public Material material;

	public float alpha;

	public virtual void Update()
	{
		Color color = material.color;
		color.a = alpha;
		material.color = color;
	}

	public MaterialAnimate()
	{
		alpha = 1f;
	}
}
