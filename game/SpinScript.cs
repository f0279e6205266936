/*
 * Bobs the object 0.25 units above and below its starting local height while turning it 90 degrees
 * per second about Y.
 */
using UnityEngine;

public class SpinScript : MonoBehaviour {
	public float t = 0;
	private float startH;
	
	public virtual void Start() {
		startH = transform.localPosition.y;
	}
	
	public virtual void Update () {
		t  += Time.deltaTime * 2.0f;
		Vector3 localPos = transform.localPosition;
		localPos.y = startH + Mathf.Sin(t) * 0.25f;
		transform.localPosition = localPos;
		transform.Rotate(0, Time.deltaTime * 90.0f, 0);
		// 12.566 is about 4π, exactly two sine periods, so resetting t there keeps the bob almost
		// seamless.
		if (t > 12.566f)
			t = 0;
	}
}
