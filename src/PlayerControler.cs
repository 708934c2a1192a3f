/*
 * Moves the player forward each frame using speed, boost, vertical input and wind, and counts down
 * the timed effects. It ends the game on zero life, on leaving the screen, or on touching the
 * death or victory bars. Pickups and hazards call its public methods to change blasts, life and
 * score, and each change is echoed to the game controller. Attack spends one blast on a one-second
 * window, which bombs read through isAttacking. Pause toggles a flag that freezes all of Update.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerControler : MonoBehaviour {
	
	public float speed;

	public float rotSpeed;
 
	public int life;
 
	public int score;
 
	public int blast;
 
	public GameController gameController;
 
	private float boostTimer;
 
	private int boost = 0;
 
	private bool attack;
 
	private float attackTimer;
 
	private float windTimer;
 
	private Vector3 windSpeed;
 
	private bool pause;
 
	private int inputV;

    public PlayerControler()
    {
		speed = 15f;

		rotSpeed = 15f;

		life = 100;
    }
 
	public void start()
	{
		windSpeed = new Vector3(0f, 0f, 0f);
		inputV = 0;
	}
 
	public void Update()
	{
		if (!pause)
		{
			if (life > 0)
			{
				// Each frame, x moves by speed*dt, plus 5*dt when boosted, and y moves by
				// 2*speed*dt in the input direction. With speed 15 that is 20 units/s forward when
				// boosted and 30 units/s vertically. Wind is added without deltaTime scaling.
				Vector3 vector = new Vector3(this.speed * Time.deltaTime + this.boost * Time.deltaTime * 5f, this.inputV * this.speed * 2f * Time.deltaTime, 0f) + this.windSpeed;
				// A Lerp factor of 1 returns the end point, so this is a direct move.
				base.transform.position = Vector3.Lerp(base.transform.position, base.transform.position + vector, 1f);
				transform.rotation = Quaternion.Euler(0f, 0f, 0f);
				// Depth is forced back to 0 so that movement stays on one plane.
				if (this.transform.position.z != 0)
				{
					Vector3 vector2 = this.transform.position;
					vector2.z = 0f;
					this.transform.position = vector2;
				}
				// Each timer counts down in seconds. Once it is at or below zero, its effect is
				// reset every frame.
				if (this.windTimer > 0f)
				{
					this.windTimer -= 1f * Time.deltaTime;
				}
				else
				{
					this.windSpeed = new Vector3(0f, 0f, 0f);
				}
				if (this.boostTimer > 0f)
				{
					this.boostTimer -= 1f * Time.deltaTime;
				}
				else
				{
					this.boost = 0;
				}
				if (this.attackTimer > 0f)
				{
					this.attackTimer -= 1f * Time.deltaTime;
				}
				else
				{
					this.attack = false;
				}
			}
			else
			{
				this.gameController.EndGame("Dead");
				base.gameObject.SetActive(false);
			}
		}
	}
 
	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("DeathBar"))
		{
			this.gameController.EndGame("Dead");
			base.gameObject.SetActive(false);
		}
		else if (other.gameObject.CompareTag("VictoryBar"))
		{
			this.gameController.EndGame("Victory");
			base.gameObject.SetActive(false);
		}
	}
 
	public void OnBecameInvisible()
	{
		base.gameObject.SetActive(false);
		this.gameController.EndGame("Dead");
	}
 
	public void WindEvent(Vector3 windVector, float time)
	{
		this.windSpeed = windVector;
		this.windTimer = time;
	}
 
	public void Boost()
	{
		this.boost = 1;
		this.boostTimer = 5f;
	}
 
	public void RechargeBlast()
	{
		this.blast++;
		this.gameController.PrintBlast(this.blast);
	}
 
	public void Attack()
	{
		// With no blasts left, the call does nothing.
		if (this.blast >= 1)
		{
			this.attack = true;
			this.attackTimer = 1f;
			this.blast--;
			this.gameController.PrintBlast(this.blast);
		}
	}
 
	public bool isAttacking()
	{
		return this.attack;
	}
 
	public void TakeDamage(int damage)
	{
		this.life -= damage;
		this.gameController.PrintLife(this.life);
	}
	
	public void AddScore(int points)
	{
		this.score += points;
		this.gameController.PrintScore(this.score);
	}
 
	public void UpDown(int hold)
	{
		// 1 means up, 0 means down, and any other value stops vertical input.
		if (hold == 1)
		{
			this.inputV = 1;
		}
		else if (hold == 0)
		{
			this.inputV = -1;
		}
		else
		{
			this.inputV = 0;
		}
	}
 
	public void Pause()
	{
		this.pause = !this.pause;
	}
}
