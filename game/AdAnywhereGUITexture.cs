using UnityEngine;

//Should attach to a gameObject with a plane and a collider
[AddComponentMenu("Cross Promotion/Ad Anywhere GUITexture")]
public class AdAnywhereGUITexture : MonoBehaviour {
	public AA_AdFormat adDisplaySize;
	public AdAnywhereManager adManager;
	private GUITexture guiTex;
	
	/// <summary>
	/// Resized before the request so the inset is set even if no ad ever arrives. adManager must be
	/// assigned, or this throws.
	/// </summary>
	void Start () {
		ResizeGUITexture();
		adManager.RequestAd(this.gameObject, adDisplaySize);
	}
	
	public void AA_AdLoaded(AA_AdInfo ad)
	{
		Debug.Log("AdAnywhereGUITexture: Ad " + ad.id + " was retrieved!");
		guiTexture.texture = ad.texture;
	}
	
	/// <summary>Changes the GUITexture size based on what type of GUITexture it is.</summary>
	void ResizeGUITexture(){
		guiTex = GetComponent<GUITexture>();
		// Formats other than these two leave pixelInset as authored.
		switch(adDisplaySize){
		case AA_AdFormat.Banner300x250:
			guiTex.pixelInset = new Rect(0,0,300,250);
			break;
		case AA_AdFormat.Banner320x50:
			guiTex.pixelInset = new Rect(0,0,320,50);
			break;
		}
	}
}
