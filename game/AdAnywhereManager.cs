using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdAnywhereManager : MonoBehaviour {

	/// <summary>
	/// Until waitTime seconds after Start, RequestAd serves only bundled backup ads.
	/// </summary>
	public float waitTime;
	public bool alreadyWaited;
	public string apiKey = "12345";
	public string appID = "67890";
	public int version = 100;
	public List<BackupAd> backupAds = new List<BackupAd>();
	
	private AdAnywhereAdCache cache;
	private string AdAnywhereURL = "http://www.soldetia.example/GameAnywhere/api/AA_AdServe.php?apiKey={0}&appID={1}&formatID={2}"
			+ "&api=1&platformID={3}&version={4}";
	
	void Start () {
		// The cache is created on this same object, so its coroutines share this object's
		// lifetime.
		cache = gameObject.AddComponent("AdAnywhereAdCache") as AdAnywhereAdCache;
		StartCoroutine(DelayAdDownloads());
	}
	
	IEnumerator DelayAdDownloads()
	{
		yield return new WaitForSeconds(waitTime);
		alreadyWaited = true;
	}
	
	/// <summary>requests the ad</summary>
	public void RequestAd(GameObject adObject, AA_AdFormat adFormat){	
		if(alreadyWaited)
		{
			Debug.Log("already waited, sending internet ad");
			StartCoroutine(RequestAdThread(adObject, adFormat));
		}
		else
		{
			SendBackupAd(adObject, adFormat);
		}
	}
	
	IEnumerator RequestAdThread(GameObject adObject, AA_AdFormat adFormat){
		string escapedKey = WWW.EscapeURL(apiKey);
		string escapedAppID = WWW.EscapeURL(appID);
		
		AA_Platform platformID = TrackAnywhere.GetPlatform();
		string requestURL = string.Format(AdAnywhereURL, escapedKey, escapedAppID, (int)adFormat, (int)platformID, version);
		
		Debug.Log("url: "+requestURL);
		// get an instance of WWW class for requesting data from server
		using(WWW www = new WWW(requestURL)) 
		{
			// wait until the download is done
			yield return www;
		
			if(www.error == null) // we got content with no errors
			{
				int adID;
				// A non-numeric reply parses as 0 and is handled as no ad.
				int.TryParse(www.text, out adID);

				if(adID > 0) // > 0 means that we actually got an ad (for better or worse)
				{
					StartCoroutine(cache.RequestAd(this, adFormat, adObject, adID)); //we already retrieved the ad id
				}
				else //-1 means we didn't get any ads
				{
					SendBackupAd(adObject, adFormat);
				}
			}
			else {//if internet isn't available then send backup ad;
				SendBackupAd(adObject, adFormat);
			}
		}
	}
	
	/// <summary>
	/// Picks a random bundled ad of the requested format; it gets id 0 and no image URL.
	/// </summary>
	public void SendBackupAd(GameObject adObject, AA_AdFormat adFormat)
	{
		List<BackupAd> sectionAds = backupAds.FindAll(delegate(BackupAd ad){return ad.format == adFormat;});
		// With no backup ad for the format, the object receives nothing.
		if(sectionAds.Count == 0)
		{
			Debug.LogWarning("No backup ads found for format " + adFormat);
			return;
		}
		
		// The int overload excludes the upper bound, so any index in the list can be chosen.
		int whichFlyer = Random.Range(0,sectionAds.Count);
		BackupAd backupAd = sectionAds[whichFlyer];
		AA_AdInfo ad = new AA_AdInfo(0, null, backupAd.linkURL, backupAd.texture);
		if(adObject)
			adObject.SendMessage("AA_AdLoaded", ad, SendMessageOptions.DontRequireReceiver);
	}
	
	//Convert to float
	public float GetAsFloat(object theObject, float defaultValue = 0f)
	{
		if(theObject == null)
		{
			return defaultValue;
		}
	    var type = theObject.GetType().ToString();
		// Only a boxed double or long is accepted; any other boxed type throws
		// InvalidCastException.
		double num = (type == "System.Double") ? (double)theObject : (long)theObject;
		return (float)num;
	}
}
