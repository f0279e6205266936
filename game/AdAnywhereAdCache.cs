using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Json = AA_MiniJSON.Json;

/// <summary>
/// Keeps downloaded ads in memory and on disk by id, and works through image loads one request at a
/// time.
/// </summary>
public class AdAnywhereAdCache : MonoBehaviour{
	
	private string AdRequestURL = "http://www.soldetia.example/GameAnywhere/api/AA_GetAd.php?adID={0}&platformID={1}&api=1";
	private List<AA_AdInfo> adCache = new List<AA_AdInfo>();
	private Queue<AdRequest> adRequests = new Queue<AdRequest>();
	
	private class AdRequest {
		
		public AA_AdInfo ad; //ad property
		public GameObject adDelegate;
		
		public AdRequest(AA_AdInfo ad, GameObject adDelegate){
			this.ad = ad;
			this.adDelegate = adDelegate;
		}
		
	}
	
	public IEnumerator RequestAd(AdAnywhereManager manager, AA_AdFormat format, GameObject adObject, int adID){
		
		//try to retrieve the ad or else request the ad file
		int theAdIndex = GetAdIndex(adID);
		
		// Cached ads are sent straight away without contacting the server.
		if(theAdIndex >= 0) //ad found
		{
			if(adObject)
				adObject.SendMessage("AA_AdLoaded", adCache[theAdIndex], SendMessageOptions.DontRequireReceiver);
		}
		else //if it isn't there, let's look for it
		{
			AA_Platform platformID = TrackAnywhere.GetPlatform();
			string requestURL = string.Format(AdRequestURL, adID, (int)platformID);
			
			// get an instance of WWW class for requesting data from server
			using(WWW www = new WWW(requestURL)) {
				// wait until the download is done
				yield return www;
				
				AA_AdInfo ad = null;
				// On a network error nothing is sent to adObject from here.
				if (www.error == null) // we got content with no errors
				{
					ad = ReadResults(www.text, adObject);

					if(ad != null)
					{
						// Calls the synchronous overload below, which queues the image load.
						RequestAd(ad, adObject);
					}
                    else
                    {
                        manager.SendBackupAd(adObject,format);
                    }
				}
			}
		}
	}
	
	/// <summary>
	/// Does nothing if the target object has been destroyed.
	/// </summary>
	public void RequestAd(AA_AdInfo adToRetrieve, GameObject adDelegate)
	{
		if(!adDelegate)
		{
			return;
		}
		AA_AdInfo adToReturn = AdFromCache(adToRetrieve);
		
		if(adToReturn != null)
		{
			adDelegate.SendMessage("AA_AdLoaded", adToReturn, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			adRequests.Enqueue(new AdRequest(adToRetrieve, adDelegate));
			// The coroutine starts only when this request makes the queue non-empty; while
			// running, it keeps draining the queue.
			if(adRequests.Count == 1)
			{
				StartCoroutine(ProcessAdRequest());
			}
		}
	}
	
	
	private IEnumerator ProcessAdRequest(bool skipCacheCheck = false){
		
		while(adRequests.Count > 0)
		{
			AdRequest request = adRequests.Dequeue();
			// Checked again because an earlier queued request for the same id may have cached it
			// meanwhile.
			AA_AdInfo adToReturn = AdFromCache(request.ad);
			
			if(adToReturn != null) {
				if(request.adDelegate)
					request.adDelegate.SendMessage("AA_AdLoaded", adToReturn, SendMessageOptions.DontRequireReceiver);
			}
			else //ad was not found in the cache... try WWW or load from file
			{
				//check if we have saved to file first
				string url = AA_Utility.GetFilePathWWW("AA_Ad" + request.ad.id + ".png");
				WWW www = new WWW(url);
				
				// wait until the download is done
				yield return www;
				
				if(www.error == null){ // we got content with no errors
					request.ad.texture = www.texture;
					adCache.Add(request.ad);
					
					if(request.adDelegate)
						request.adDelegate.SendMessage("AA_AdLoaded", request.ad, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					WWW www2 = new WWW(request.ad.imageURL);
					// wait until the download is done
					yield return www2;
					
					if(www2.error == null) // we got content with no errors
					{
						// Images 9 pixels wide or narrower are treated as no image and are neither
						// cached nor sent.
						if(www2.texture.width > 9) //we got something
						{
							request.ad.texture = www2.texture;
							// Written to disk before caching so the next launch finds it at the
							// file path checked above.
							SaveAdToFile(request.ad);
							adCache.Add(request.ad);
					
							if(request.adDelegate)
								request.adDelegate.SendMessage("AA_AdLoaded", request.ad, SendMessageOptions.DontRequireReceiver);
						} 
					}
					www2.Dispose();
				}
				www.Dispose();
			}
		}
	}
	
	private AA_AdInfo AdFromCache(AA_AdInfo ad)
	{
		int	theAdIndex = GetAdIndex(ad.id);
		if(theAdIndex >= 0)
		{
			return adCache[theAdIndex];
		}
		return null; //not found
	}
	
	private void SaveAdToFile(AA_AdInfo ad)
	{
		byte[] bytes = ad.texture.EncodeToPNG();
		
		string fileName = "AA_Ad" + ad.id + ".png";
		System.IO.File.WriteAllBytes(AA_Utility.GetFilePath(fileName), bytes);
	}
	
	private AA_AdInfo ReadResults(string rawJson, GameObject adObject)
	{
		if(rawJson == string.Empty)
		{
			return null;
		}
		
		//first we need to decode from JSON
		try
		{
			AA_AdInfo theAd = new AA_AdInfo();

			// Cast failures on non-string fields throw and end up as null below.
			IDictionary jsonData = (IDictionary)Json.Deserialize(rawJson);
			
			if(jsonData.Contains("id")) //success
			{
				//there might be a couple of problems here due to the casting
				string adID = (string)jsonData["id"];
				string imageURL = (string)jsonData["imageURL"];
				string linkURL = (string)jsonData["linkURL"];
				
				int theID;
				// A non-numeric id leaves theID at 0.
				int.TryParse(adID, out theID);
				
				theAd.id = theID;
				theAd.imageURL = imageURL;
				theAd.linkURL = linkURL;
				
				return theAd;
			}
			else
			{
				return null;
			}
		}
		catch(System.Exception)
		{
			return null;
		}
	}
	
	/// <summary>
	/// Returns -1 when no cached ad has this id.
	/// </summary>
	public int GetAdIndex(int adID){
		return adCache.FindIndex( delegate(AA_AdInfo ad){
			return ad.id == adID;
		});
	}
	
}
