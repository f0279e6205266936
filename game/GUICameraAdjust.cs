using System;
using UnityEngine;

[Serializable]
public class GUICameraAdjust : MonoBehaviour
{
	public GameController gamecontroller;

	public Transform boostButtonTrans;

	/// <summary>
	/// iPad gets a wider orthographic view. Other devices also move the boost button, which sits
	/// higher in the free build (local y 6 instead of about 1.76).
	/// </summary>
	public virtual void Start()
	{
		if (Platform.GetPlatform() == Platform.iPad)
		{
			camera.orthographicSize = 11.2f;
			float num = 6.4f;
			Vector3 position = transform.position;
			position.y = num;
			transform.position = position;
		}
		else
		{
			if (gamecontroller.isFree)
			{
				int num4 = 6;
				Vector3 localPosition = boostButtonTrans.localPosition;
				localPosition.y = num4;
				boostButtonTrans.localPosition = localPosition;
			}
			else
			{
				float num5 = 1.756134f;
				Vector3 localPosition2 = boostButtonTrans.localPosition;
				localPosition2.y = num5;
				boostButtonTrans.localPosition = localPosition2;
			}
			camera.orthographicSize = 10f;
			float num6 = 4.95379f;
			Vector3 position2 = transform.position;
			position2.y = num6;
			transform.position = position2;
		}
	}
}
