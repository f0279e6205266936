using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// The songs that the server offers. A song is pending until its file is saved in the user data
/// folder; with any pending, the new-song screen is shown and its download button fetches them.
/// </summary>
public class DrankSongCache : MonoBehaviour {
	public string[] songURLs;
	public NewSongScreen newSongScreen;
	/// <summary>The song loading now, or null.</summary>
	public WWW currentDownload;
	
	void Start () {
		if(PendingSongs().Length > 0)
			newSongScreen.SendMessage("ShowAnnouncementScreen");
	}
	
	static string SongFile(string url) {
		return AA_Utility.GetFilePath(Path.GetFileName(new System.Uri(url).AbsolutePath));
	}
	
	string[] PendingSongs() {
		return System.Array.FindAll(songURLs, url => !File.Exists(SongFile(url)));
	}
	
	public IEnumerator DownloadPendingSongs() {
		foreach(string url in PendingSongs()) {
			currentDownload = new WWW(url);
			yield return currentDownload;
			if(currentDownload.error == null)
				File.WriteAllBytes(SongFile(url), currentDownload.bytes);
			else
				Debug.Log("Song download failed: " + url + " " + currentDownload.error);
		}
		currentDownload = null;
		newSongScreen.SendMessage("DownloadComplete");
	}
}
