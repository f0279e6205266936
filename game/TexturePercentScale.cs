using UnityEngine;

public class TexturePercentScale : MonoBehaviour {

	public virtual void Start () {
	// On every non-iPad this sets x position to 0.56 and x scale to 0.89, replacing the values
	// rather than multiplying them.
	if(Platform.GetPlatform() != Platform.iPad) {
		//world and sprite sizes are set for the iPad, so scale down for an iPhone
		Vector3 position = this.transform.position;
		position.x = 0.56f;
		this.transform.position = position;
		Vector3 scale = this.transform.localScale;
		scale.x = 0.89f;
		this.transform.localScale = scale;
	}
	}
}
