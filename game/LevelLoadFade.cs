/*
 * Fades the screen to a texture or colour, loads a level, then fades back. Either static overload
 * builds a GUITexture object and runs DoFade on it. That object survives the level load and
 * destroys itself once the fade back is done. The colour overload makes a 1×1 texture that is
 * destroyed at the end; a passed texture is left alone.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class LevelLoadFade : MonoBehaviour
{
	public static void FadeAndLoadLevel(int level, Texture2D fadeTexture, float fadeLength)
	{
		if (fadeTexture == null)
		{
			FadeAndLoadLevel(level, Color.white, fadeLength);
			return;
		}
		GameObject gameObject = new GameObject("Fade");
		gameObject.AddComponent(typeof(LevelLoadFade));
		gameObject.AddComponent(typeof(GUITexture));
		// GUITexture positions are in viewport units, so 0.5,0.5 centres it. The large z draws it
		// in front of other GUI textures.
		gameObject.transform.position = new Vector3(0.5f, 0.5f, 1000f);
		gameObject.guiTexture.texture = fadeTexture;
		LevelLoadFade levelLoadFade = (LevelLoadFade)gameObject.GetComponent(typeof(LevelLoadFade));
		levelLoadFade.StartCoroutine_Auto(levelLoadFade.DoFade(level, fadeLength, false));
	}

	public static void FadeAndLoadLevel(int level, Color color, float fadeLength)
	{
		Texture2D texture2D = new Texture2D(1, 1);
		texture2D.SetPixel(0, 0, color);
		texture2D.Apply();
		GameObject gameObject = new GameObject("Fade");
		gameObject.AddComponent(typeof(LevelLoadFade));
		gameObject.AddComponent(typeof(GUITexture));
		gameObject.transform.position = new Vector3(0.5f, 0.5f, 1000f);
		gameObject.guiTexture.texture = texture2D;
		Object.DontDestroyOnLoad(texture2D);
		LevelLoadFade levelLoadFade = (LevelLoadFade)gameObject.GetComponent(typeof(LevelLoadFade));
		levelLoadFade.StartCoroutine_Auto(levelLoadFade.DoFade(level, fadeLength, true));
	}

	public virtual IEnumerator DoFade(int level, float fadeLength, bool destroyTexture)
	{
		Object.DontDestroyOnLoad(gameObject);
		Color color = guiTexture.color;
		color.a = 0f;
		guiTexture.color = color;
		float time = 0f;
		while (time < fadeLength)
		{
			time += Time.deltaTime;
			color = guiTexture.color;
			// Alpha rises linearly: with fadeLength 2, time 0.5 gives 0.25. A fadeLength of 0
			// skips the loop and jumps straight to opaque.
			color.a = Mathf.InverseLerp(0f, fadeLength, time);
			guiTexture.color = color;
			yield return null;
		}
		color = guiTexture.color;
		color.a = 1f;
		guiTexture.color = color;
		yield return null;
		Application.LoadLevel(level);
		time = 0f;
		while (time < fadeLength)
		{
			time += Time.deltaTime;
			color = guiTexture.color;
			// Swapped InverseLerp bounds make alpha fall from 1 at time 0 to 0 at fadeLength.
			color.a = Mathf.InverseLerp(fadeLength, 0f, time);
			guiTexture.color = color;
			yield return null;
		}
		color = guiTexture.color;
		color.a = 0f;
		guiTexture.color = color;
		yield return null;
		Object.Destroy(gameObject);
		if (destroyTexture)
		{
			Object.Destroy(guiTexture.texture);
		}
	}
}
