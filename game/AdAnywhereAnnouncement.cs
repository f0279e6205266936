/*
 * Asks the manager for an ad and takes the reply in AA_AdLoaded, which shows the ad's texture and
 * starts ShowAnnouncement. That coroutine waits until the new song screen is hidden and
 * AllowAnnouncement has run, turns off the listed objects and slides the button in. CancelButton
 * undoes both steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//attach to an announcement button that starts hidden on screen
[AddComponentMenu("Cross Promotion/Ad Anywhere Announcement")]
public class AdAnywhereAnnouncement : MonoBehaviour {
	public NewSongScreen newSongAnnouncer;
	public AA_AdFormat adDisplaySize;
	public AdAnywhereManager adManager;
	public GameObject[] DeactivateWhileAnnouncing;
	
	private string url;
	private bool allowedToAnnounce;
	
	void Start () {
	
		if(adManager) {
			//initialize the setup for this ad
			adManager.RequestAd(this.gameObject, adDisplaySize);
		}
		else {
			Debug.Log("AdAnywhereAdObject Error: AdManager Not Found.");
		}
	}
	
	private void AllowAnnouncement()
	{
		allowedToAnnounce = true;

	}
	
	public void AA_AdLoaded(AA_AdInfo ad)
	{
		url = ad.linkURL;
		if(this.gameObject.renderer)
		{ //3d object
			this.gameObject.renderer.material.mainTexture = ad.texture;
		}
		
		if(this.guiTexture){ //guiTexture
			guiTexture.texture = ad.texture;
		}
		
		// A new show coroutine starts for each ad that loads.
		StartCoroutine(ShowAnnouncement());
	}
	
	private void ConfirmButton(){
		Application.OpenURL(url);
	}
	
	private void CancelButton(){
		StartCoroutine(HideAnnouncement());
	}

	IEnumerator ShowAnnouncement()
	{
		//wait for new song announcement to finish
        while (newSongAnnouncer.isShowing || !allowedToAnnounce)
        {
			// Checks again each frame until both conditions let it continue.
			yield return null;
		}
			
		for(int i = 0; i < DeactivateWhileAnnouncing.Length; i++)
		{
			DeactivateWhileAnnouncing[i].SetActiveRecursively(false);
		}
		
		// t falls by twice deltaTime, so the slide takes about half a second. The loop stops
		// before reaching 0, and the next line sets the exact resting position.
		for(float t = 1; t > 0; t -= Time.deltaTime * 2)
		{
			this.transform.localPosition = new Vector3(0,0,t);
			yield return null;
		}
		this.transform.localPosition = new Vector3(0,0,0);
	}
	
	IEnumerator HideAnnouncement()
	{
		for(int i = 0; i < DeactivateWhileAnnouncing.Length; i++)
		{
			DeactivateWhileAnnouncing[i].SetActiveRecursively(true);
		}
		
		for(float t = 0; t < 1; t += Time.deltaTime * 2)
		{
			this.transform.localPosition = new Vector3(0,0,t);
			yield return null;
		}
		// Sets z back to exactly 1, the hidden position the button started at.
		this.transform.localPosition = new Vector3(0,0,1);
	}
}
