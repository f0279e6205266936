using UnityEngine;
using System.Collections;

//Should attach to a gameObject with a plane and a collider
[AddComponentMenu("Cross Promotion/Ad Anywhere Ad Object")]
public class AdAnywhereAdObject : MonoBehaviour {
	public AA_AdFormat adDisplaySize;
	public AdAnywhereManager adManager; //found by searching for a manager in the scene
	public string url;
	float refreshTime = 45.0f;
	
	void Start () {
		var amObject = GameObject.Find("AdAnywhereManager");
		if(amObject)
			adManager = amObject.GetComponent<AdAnywhereManager>();
		
		if(adManager) {
			//initialize the setup for this ad
			adManager.RequestAd(this.gameObject, adDisplaySize);
			StartCoroutine(RefreshCountdown());
		}
		else {
			Debug.Log("AdAnywhereAdObject Error: AdManager Not Found.");
		}
	}
	
	IEnumerator RefreshCountdown ()
	{
		// A random first delay of up to refreshTime staggers refreshes when several ad objects
		// start together.
		yield return new WaitForSeconds(Random.value * refreshTime);
		while(true)
        {
			adManager.RequestAd(this.gameObject, adDisplaySize);
			yield return new WaitForSeconds(refreshTime);
		}
	}
	
	/// <summary>Changes the GUITexture size based on what type of GUITexture it is.</summary>
	private void ResizeGUITexture(GUITexture guiTex){
		switch(adDisplaySize){
		case AA_AdFormat.Banner300x250:
			guiTex.pixelInset = new Rect(0,0,300,250);
			break;
		case AA_AdFormat.Banner320x50:
			guiTex.pixelInset = new Rect(0,0,320,50);
			break;
		}
	}
	
	public void Clicked()
	{
		Application.OpenURL(url);
	}
	
	public void AA_AdLoaded(AA_AdInfo ad)
	{
		url = ad.linkURL;
		if(this.gameObject.renderer)
		{ //3d object
			this.gameObject.renderer.material.mainTexture = ad.texture;
			// Keeps the image's aspect ratio from the X scale, e.g. X 2 with a 300x250 image gives
			// Y about 1.67. The Z scale is fixed at 0.1.
			transform.localScale = new Vector3(transform.localScale.x,transform.localScale.x * ad.texture.height/ad.texture.width,.1f);
			// Sets Y to 1.64 plus half the height, so a centre-pivoted object keeps its lower edge
			// at 1.64 whatever the ad's height.
			transform.localPosition = new Vector3(transform.localPosition.x,1.64f + transform.localScale.y/2,transform.localPosition.z);			
		}
		
		if(this.guiTexture)
		{ //guiTexture
			guiTexture.texture = ad.texture;
			ResizeGUITexture(guiTexture);
		}
	}
}
