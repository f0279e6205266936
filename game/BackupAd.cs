using UnityEngine;
using System;

/// <summary>An ad bundled with the game, shown when no server ad can be had.</summary>
[Serializable]
public class BackupAd {
	public AA_AdFormat format;
	public string linkURL;
	public Texture2D texture;
}
