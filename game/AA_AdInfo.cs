using UnityEngine;

/// <summary>One ad: its server id, where its image and its link are, and the loaded image.</summary>
public class AA_AdInfo {
	public int id;
	public string imageURL;
	public string linkURL;
	public Texture2D texture;
	
	public AA_AdInfo() {
	}
	
	public AA_AdInfo(int id, string imageURL, string linkURL, Texture2D texture) {
		this.id = id;
		this.imageURL = imageURL;
		this.linkURL = linkURL;
		this.texture = texture;
	}
}
