/*
 * When the player touches this pickup, it grants one blast charge and hides itself.
 */
using System;
using UnityEngine;

[Serializable]
public class AmmoController : MonoBehaviour
{
	public PlayerControler playerController;

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{

			playerController.RechargeBlast();
			gameObject.SetActive(false);

		}
	}
}
