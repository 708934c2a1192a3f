/*
 * On player contact, plays wind audio when audio is enabled and passes its direction, with the
 * five-second duration set in Start, to the game controller.
 */
using System;
using UnityEngine;

[Serializable]
public class WindController : MonoBehaviour
{
	public GameController gameController;

	public Vector3 direction;

	public float time;

	private AudioSource windAudio;

	public void Start()
	{
		time = 5f;
		windAudio = GetComponent<AudioSource>();
	}
 
	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			int audioOn = PlayerPrefs.GetInt("Audio");
			if (audioOn == 1)
			{
				windAudio.Play();
			}
			gameController.WindEvent(direction, time);
		}
	}
}
