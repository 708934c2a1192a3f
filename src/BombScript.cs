/*
 * Checks the player's distance every frame and sets off the bomb. While the player is attacking,
 * the bomb blows up from farther away for points. Otherwise it explodes only at close range.
 */
using System;
using UnityEngine;

[Serializable]
public class BombScript : MonoBehaviour
{
	public PlayerControler playerController;
	public Transform player;
	private int range = 5;
	public AudioSource aud;
	
	public Animator anim;

	public void Start()
	{
		anim = gameObject.GetComponent(typeof(Animator)) as Animator;
	}

	public void Update()
	{
		float distance = Vector3.Distance(player.position, base.transform.position);
		if (playerController.isAttacking())
		{
			// While attacking, any distance up to 20 sets it off. At 12 the player gets 15 points
			// and no damage, since the 10 damage needs a distance of 5 or less.
			if (distance <= 20f)
			{
				if (distance <= range)
				{
					playerController.TakeDamage(10);
				}
				playerController.AddScore(15);

				int audioOn = PlayerPrefs.GetInt("Audio");

				if (audioOn == 1)
				{
					aud.Play();
				}

				anim.SetBool("Explode", true);

				gameObject.SetActive(false);
			}
		}
		else if (distance <= range)
		{
			playerController.TakeDamage(10);

			int audioOn = PlayerPrefs.GetInt("Audio");

			if (audioOn == 1)
			{
				aud.Play();
			}
			anim.SetBool("Explode", true);
			gameObject.SetActive(false);
		}
	}
}
