/*
 * Plays the clips of playlist one after another in a repeating coroutine and shows each title as
 * it starts. Play builds orderedPlaylist, either as a straight copy of playlist or as a shuffled
 * copy, and then restarts PlayLoop. Stop halts both the audio source and the loop. Every wait runs
 * on real time, so the timing of songs holds even when Time.timeScale is zero.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MusicPlayer : MonoBehaviour {
	public bool playOnAwake = false;
	public bool repeat = true;
	public bool shuffle = false;
	public bool introMode = true;
	public bool showSongTitle = true;
	public float showTitleLength = 3.0f;
	public AudioSource player;
	public GameObject nowPlayingRoot;
	public TextMesh nowPlayingText;
	public List<MusicInfo> playlist;
	
	private int songIndex = 0;
	public List<MusicInfo> orderedPlaylist = new List<MusicInfo>();
	private bool isPlaying = false;
	
	// Use this for initialization
	void Start () {
		if(playOnAwake)
			Play();
	}
	
	public void Play() {
		if(isPlaying) {
			// StopCoroutine with a string only stops coroutines that were started with the same
			// string, which is why PlayLoop is started by name.
			StopCoroutine("PlayLoop");
		}
		if(shuffle)
			Shuffle();
		else
			orderedPlaylist = new List<MusicInfo>(playlist);
		StartCoroutine("PlayLoop");
	}
	
	public void Shuffle() {
		List<MusicInfo> tmpList = new List<MusicInfo>(playlist);
		orderedPlaylist.Clear();
		while(tmpList.Count>0) {
			// The int overload of Random.Range never returns the upper bound, so i always indexes
			// tmpList, and each entry is taken exactly once.
			int i = UnityEngine.Random.Range(0,tmpList.Count);
			orderedPlaylist.Add(tmpList[i]);
			tmpList.RemoveAt(i);
		}
	}
	
	IEnumerator YieldRealtime(float yieldTime) {
		float endTime = Time.realtimeSinceStartup + yieldTime;
		// Yields frame by frame until real time passes endTime; a non-positive yieldTime returns
		// at once.
		while(Time.realtimeSinceStartup < endTime) {
			yield return 0;
		}
	}
	
	IEnumerator PlayLoop() {
		isPlaying = true;
		while(isPlaying) {
			// An empty playlist ends the loop and clears isPlaying instead of indexing an empty
			// list.
			if(orderedPlaylist.Count==0) {
				isPlaying = false;
				break;
			}
			player.Stop();
			player.clip = orderedPlaylist[songIndex].clip;
			player.time = orderedPlaylist[songIndex].startTime;
			player.Play();
			if(Time.timeScale > 0.1f)
				animation.Play("MusicFadeIn");
			
			if(introMode)
				yield return StartCoroutine(YieldRealtime(10.0f));
			
			Debug.Log("songIndex: "+songIndex);
			nowPlayingText.text = orderedPlaylist[songIndex].title;
			nowPlayingRoot.animation.Play("NowPlayingAnimation");
			// With a 180 s clip and introMode set, this waits 160 s; with the earlier 10 s and the
			// later 10 s fade, that adds up to 180. Without intro mode it waits 170 s.
			yield return StartCoroutine(YieldRealtime(orderedPlaylist[songIndex].clipLength-10.0f-(introMode? 10:0)));
			introMode = false; // once the player starts a song he gets no intro delay
			
			nowPlayingRoot.animation.Play("NowPlayingAnimation");
			if(Time.timeScale > 0.1f)
				animation.Play("MusicFadeOut");
			yield return StartCoroutine(YieldRealtime(10.0f));
			songIndex++;
			// Wraps back to the first song after the last one.
			if(songIndex == orderedPlaylist.Count)
				songIndex = 0;
		}
	}

	void Stop() {
		if(player) {
			player.Stop();
		}
		StopCoroutine("PlayLoop");
		isPlaying = false;
	}
	
	void BuySong() {
		TrackAnywhere.RegisterEvent(1000,orderedPlaylist[songIndex].trackID);
		Debug.Log ("Opening song purchase link:"+orderedPlaylist[songIndex].buyURL);
		Application.OpenURL(orderedPlaylist[songIndex].buyURL);
	}
	
	IEnumerator BuySongThread() {
		Debug.Log ("Open URL Thread");
		yield return null;
		Application.OpenURL("http://engadget.com");
		yield return null;
	}
}
