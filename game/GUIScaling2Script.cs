/*
 * Scales a GUITexture laid out for a 480×320 screen to the real screen size, and keeps it scaled
 * while an Animation drives it. Start scales the position per axis and the size by one uniform
 * factor, then records the results. LateUpdate runs after animations are sampled. It rescales any
 * inset value that no longer matches the recorded one, which means something wrote a fresh
 * unscaled value. With no Animation found, LateUpdate does nothing.
 */
using System;
using UnityEngine;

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
		if (anim && writeLog)
		{
			MonoBehaviour.print("Has Animation!");
		}
		myTex = guiTexture;
		xScale = Screen.width / 480f;
		yScale = Screen.height / 320f;
		// For example, 1024×768 gives xScale 2.13 and yScale 2.4. The smaller factor keeps the
		// texture within both axes' growth; the larger one fills more of the screen. Width and
		// height share the factor, so the aspect ratio holds.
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
		Rect pixelInset = guiTexture.pixelInset;
		pixelInset.x = guiTexture.pixelInset.x * xScale;
		guiTexture.pixelInset = pixelInset;
		pixelInset = guiTexture.pixelInset;
		pixelInset.y = guiTexture.pixelInset.y * yScale;
		guiTexture.pixelInset = pixelInset;
		pixelInset = guiTexture.pixelInset;
		pixelInset.width = myTex.pixelInset.width * sizeScale;
		guiTexture.pixelInset = pixelInset;
		pixelInset = guiTexture.pixelInset;
		pixelInset.height = myTex.pixelInset.height * sizeScale;
		guiTexture.pixelInset = pixelInset;
		xold = guiTexture.pixelInset.x;
		yold = guiTexture.pixelInset.y;
		oldWidth = guiTexture.pixelInset.width;
		oldHeight = guiTexture.pixelInset.height;
	}

	public virtual void LateUpdate()
	{
		if (anim)
		{
			if (writeLog)
			{
				MonoBehaviour.print("Performing scaling...");
			}
			// An unchanged value was not touched since the last frame and must not be scaled
			// again. The recorded value is the scaled result, so each new value the animation
			// writes is scaled exactly once.
			if (xold != myTex.pixelInset.x)
			{
				if (writeLog)
				{
					MonoBehaviour.print("* Scaled X Position");
				}
				Rect pixelInset = myTex.pixelInset;
				pixelInset.x = myTex.pixelInset.x * xScale;
				myTex.pixelInset = pixelInset;
				xold = myTex.pixelInset.x;
			}
			if (yold != myTex.pixelInset.y)
			{
				if (writeLog)
				{
					MonoBehaviour.print("* Scaled Y Position");
				}
				Rect pixelInset = myTex.pixelInset;
				pixelInset.y = myTex.pixelInset.y * yScale;
				myTex.pixelInset = pixelInset;
				yold = myTex.pixelInset.y;
			}
			if (oldWidth != myTex.pixelInset.width)
			{
				if (writeLog)
				{
					MonoBehaviour.print("* Scaled Width");
				}
				Rect pixelInset = myTex.pixelInset;
				pixelInset.width = myTex.pixelInset.width * sizeScale;
				myTex.pixelInset = pixelInset;
				oldWidth = myTex.pixelInset.width;
			}
			if (oldHeight != myTex.pixelInset.height)
			{
				if (writeLog)
				{
					MonoBehaviour.print("* Scaled Height");
				}
				Rect pixelInset = myTex.pixelInset;
				pixelInset.height = myTex.pixelInset.height * sizeScale;
				myTex.pixelInset = pixelInset;
				oldHeight = myTex.pixelInset.height;
			}
		}
	}
}
