using UnityEngine;
using System;

/// <summary>One song of the MusicPlayer's playlist.</summary>
[Serializable]
public class MusicInfo {
	public AudioClip clip;
	public float startTime;
	public string title;
	public float clipLength;
	public int trackID;
	public string buyURL;
}
