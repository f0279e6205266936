using System;
using UnityEngine;

/// <summary>
/// Scales this GUITexture's inset from a 480x320 layout to the screen. Position scales per axis;
/// width and height share one factor, so the aspect ratio is kept.
/// </summary>
[RequireComponent(typeof(GUITexture))]
[Serializable]
public class GUIScaling2Script : MonoBehaviour
{
	private float xScale;

	private float yScale;

	public Animation anim;

	public bool useLargestScaleFactor;

	public bool writeLog;

	private GUITexture myTex;

	private float sizeScale;

	private float xold;

	private float yold;

	private float oldWidth;

	private float oldHeight;

	public virtual void Start()
	{
		if (!anim)
		{
			if (writeLog)
			{
				MonoBehaviour.print("Looking up animation...");
			}
			anim = (Animation)GetComponent("Animation");
		}
		if ((bool)anim && writeLog)
		{
			MonoBehaviour.print("Has Animation!");
		}
		myTex = guiTexture;
		xScale = (float)Screen.width / 480f;
		yScale = (float)Screen.height / 320f;
		// The largest factor fills the screen and may overflow one axis; the smallest keeps the
		// texture fully visible. Example: 1024x768 gives x 2.13 and y 2.4.
		if (useLargestScaleFactor)
		{
			sizeScale = Mathf.Max(xScale, yScale);
		}
		else
		{
			sizeScale = Mathf.Min(xScale, yScale);
		}
		if (writeLog)
		{
			Debug.Log("w:" + Screen.width + " h:" + Screen.height);
			Debug.Log("scale x:" + xScale + " y:" + yScale);
		}
		float num = guiTexture.pixelInset.x * xScale;
		Rect pixelInset = guiTexture.pixelInset;
		pixelInset.x = num;
		guiTexture.pixelInset = pixelInset;
		float num2 = guiTexture.pixelInset.y * yScale;
		Rect pixelInset2 = guiTexture.pixelInset;
		pixelInset2.y = num2;
		guiTexture.pixelInset = pixelInset2;
		float num3 = myTex.pixelInset.width * sizeScale;
		Rect pixelInset3 = guiTexture.pixelInset;
		pixelInset3.width = num3;
		guiTexture.pixelInset = pixelInset3;
		float num4 = myTex.pixelInset.height * sizeScale;
		Rect pixelInset4 = guiTexture.pixelInset;
		pixelInset4.height = num4;
		guiTexture.pixelInset = pixelInset4;
		// These hold the scaled values so LateUpdate can tell a newly set inset from one it has
		// already scaled.
		xold = guiTexture.pixelInset.x;
		yold = guiTexture.pixelInset.y;
		oldWidth = guiTexture.pixelInset.width;
		oldHeight = guiTexture.pixelInset.height;
	}

	/// <summary>
	/// Only runs with an Animation. A value that differs from the stored one is taken as newly set,
	/// scaled once, and stored again so it is not scaled twice.
	/// </summary>
	public virtual void LateUpdate()
	{
		if ((bool)anim)
		{
			if (writeLog)
			{
				MonoBehaviour.print("Performing scaling...");
			}
			if (xold != myTex.pixelInset.x)
			{
				if (writeLog)
				{
					MonoBehaviour.print("* Scaled X Position");
				}
				float num = myTex.pixelInset.x * xScale;
				Rect pixelInset = myTex.pixelInset;
				pixelInset.x = num;
				myTex.pixelInset = pixelInset;
				xold = myTex.pixelInset.x;
			}
			if (yold != myTex.pixelInset.y)
			{
				if (writeLog)
				{
					MonoBehaviour.print("* Scaled Y Position");
				}
				float num2 = myTex.pixelInset.y * yScale;
				Rect pixelInset2 = myTex.pixelInset;
				pixelInset2.y = num2;
				myTex.pixelInset = pixelInset2;
				yold = myTex.pixelInset.y;
			}
			if (oldWidth != myTex.pixelInset.width)
			{
				if (writeLog)
				{
					MonoBehaviour.print("* Scaled Width");
				}
				float num3 = myTex.pixelInset.width * sizeScale;
				Rect pixelInset3 = myTex.pixelInset;
				pixelInset3.width = num3;
				myTex.pixelInset = pixelInset3;
				oldWidth = myTex.pixelInset.width;
			}
			if (oldHeight != myTex.pixelInset.height)
			{
				if (writeLog)
				{
					MonoBehaviour.print("* Scaled Height");
				}
				float num4 = myTex.pixelInset.height * sizeScale;
				Rect pixelInset4 = myTex.pixelInset;
				pixelInset4.height = num4;
				myTex.pixelInset = pixelInset4;
				oldHeight = myTex.pixelInset.height;
			}
		}
	}
}
