/*
 * Sizes the GUITexture at origin 0,0 from the screen resolution's height times percentScreenY
 * times xScale or yScale. For example, height 640 with 0.1 and scales of 1 gives a 64×64 inset.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIScalingScript : MonoBehaviour
{
	public float percentScreenY;

	public float xScale;

	public float yScale;

	public virtual void Start()
	{
		Resolution currentResolution = Screen.currentResolution;
		guiTexture.pixelInset = new Rect(0f, 0f, currentResolution.height * percentScreenY * xScale, currentResolution.height * percentScreenY * yScale);
	}

	public GUIScalingScript()
	{
		xScale = 1f;
		yScale = 1f;
	}
}
