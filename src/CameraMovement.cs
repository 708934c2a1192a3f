/*
 * Moves the camera along x at speed units per second until Pause clears alive, and then holds it
 * still.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraMovement : MonoBehaviour
{
	public int speed;

	public bool alive;

	public CameraMovement()
    {
		speed = 15;
		alive = true;
    }

	public void Update()
	{
		if (alive)
		{
			base.transform.Translate(speed * Time.deltaTime, 0f, 0f);
			return;
		}
		base.transform.Translate(0f, 0f, 0f);
	}

	public void Pause()
	{
		alive = false;
	}
}
