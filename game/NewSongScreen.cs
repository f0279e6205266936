/*
 * Slides this panel in and out along its local z axis, hiding the listed objects while the panel
 * is in, and drives a progress bar for songCache's pending downloads. Its message handlers start
 * the coroutines. isShowing is true from the start of the slide-in until the end of the slide-out.
 */
using UnityEngine;
using System.Collections;

public class NewSongScreen : MonoBehaviour {
	
	public DrankSongCache songCache;
	public GameObject progressBar;
	public GameObject downloadProgressPivot;
	public GameObject [] DeactivateWhileAnnouncing;
	public bool isShowing = false;
	public GameObject announcementMessageScreen;
	
	IEnumerator AnimateAnnouncementScreenIn() {
		isShowing = true;
		progressBar.SetActiveRecursively(false);
		
		for(int i=0;i<DeactivateWhileAnnouncing.Length;i++) {
			DeactivateWhileAnnouncing[i].SetActiveRecursively(false);
		}
		float y = 1.0f;
		while(y > 0.0f) {
			transform.localPosition = new Vector3(0,0,y);
			yield return null;
			// At 2 units per second the slide takes about half a second; the last step overshoots,
			// so the position is snapped to 0 afterwards.
			y -= Time.deltaTime*2.0f;
		}
		transform.localPosition = new Vector3(0,0,0);
		yield return null;
	}
	
	IEnumerator AnimateAnnouncementScreenOut() {
		
		for(int i=0;i<DeactivateWhileAnnouncing.Length;i++) {
			DeactivateWhileAnnouncing[i].SetActiveRecursively(true);
		}
		float y = 0.0f;
		while(y < 1.0f) {
			transform.localPosition = new Vector3(0,0,y);
			yield return null;
			y += Time.deltaTime*2.0f;
		}
		transform.localPosition = new Vector3(0,0,1);
		isShowing = false;
		if(announcementMessageScreen)
			announcementMessageScreen.SendMessage("AllowAnnouncement",SendMessageOptions.DontRequireReceiver);
		yield return null;
	}

	void DownloadSongButton_Clicked() {
		// Resets the bar to zero width before the download starts.
		downloadProgressPivot.transform.localScale = new Vector3(0,1,1);
		progressBar.SetActiveRecursively(true);
		StartCoroutine(songCache.DownloadPendingSongs());
		StartCoroutine("UpdateProgressBar");
	}
	
	void ShowAnnouncementScreen() {
		StartCoroutine(AnimateAnnouncementScreenIn());
	}
	void HideAnnouncementScreen() {
		// Stopping by name works because UpdateProgressBar is started by name.
		StopCoroutine("UpdateProgressBar");
		StartCoroutine(AnimateAnnouncementScreenOut());
	}
	
	void DownloadComplete() {
		HideAnnouncementScreen();
	}

	
	IEnumerator UpdateProgressBar() {
		float progress = 0;
		yield return new WaitForSeconds(0.05f);
		// The loop runs only while a download exists after the first wait, and it ends once
		// progress reaches 1.
		while(songCache.currentDownload != null && progress<1.0f) {
			progress = songCache.currentDownload.progress;
			downloadProgressPivot.transform.localScale = new Vector3(progress,1,1);
			yield return new WaitForSeconds(0.1f);
		}
	}
}
