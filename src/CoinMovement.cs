/*
 * Spins a coin, and on player contact hides it and passes its points to the game controller.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinMovement : MonoBehaviour {
	public float rotationsPerMinute;
	public int points;
	public GameController gameController;

	public CoinMovement()
    {
		rotationsPerMinute = 10f;
		points = 10;
    }

	public void Update()
	{
		// One rpm is 6 degrees per second, so 10 rpm turns the coin 60 degrees each second.
		transform.Rotate(0f, 0f, 6f * rotationsPerMinute * Time.deltaTime);
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			gameObject.SetActive(false);
			gameController.CollectCoin(points);
		}
	}
}
