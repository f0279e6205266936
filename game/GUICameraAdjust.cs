/*
 * Sets the camera's orthographic size and height by platform: 11.2 and y 6.4 on iPad, otherwise 10
 * and y 4.95379. On other platforms it also moves the boost button's local y to 6 when the game
 * controller is free and to 1.756134 when it is not.
 */
using System;
using UnityEngine;

[Serializable]
public class GUICameraAdjust : MonoBehaviour
{
	public GameController gamecontroller;

	public Transform boostButtonTrans;

	public virtual void Start()
	{
		if (Platform.GetPlatform() == Platform.iPad)
		{
			camera.orthographicSize = 11.2f;
			Vector3 position = transform.position;
			position.y = 6.4f;
			transform.position = position;
		}
		else
		{
			if (gamecontroller.isFree)
			{
				Vector3 localPosition = boostButtonTrans.localPosition;
				localPosition.y = 6;
				boostButtonTrans.localPosition = localPosition;
			}
			else
			{
				Vector3 localPosition = boostButtonTrans.localPosition;
				localPosition.y = 1.756134f;
				boostButtonTrans.localPosition = localPosition;
			}
			camera.orthographicSize = 10f;
			Vector3 position = transform.position;
			position.y = 4.95379f;
			transform.position = position;
		}
	}
}
