/*
 * Runs the main menu. Animator bools switch between the main, levels and about panels. A stored
 * Audio preference (1 on, 0 off) keeps the music and the toggle icon in step, and other scripts
 * read the same key.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
 
[Serializable]
public class MenuController : MonoBehaviour
{
	public Animator anim;

	public Sprite mute;
 
	public Sprite play;
 
	public Button musicButton;
 
	public AudioSource aud;

	/// <summary>
	/// Records which panel is open so that BackButton knows which pair of bools to reverse. When it
	/// is null or "main", Back does nothing.
	/// </summary>
	private string state;
 
	public void Start()
	{
 
		// On a first run no value is stored, so audio starts on.
		if (!PlayerPrefs.HasKey("Audio"))
		{

			PlayerPrefs.SetInt("Audio", 1);
		}
 
		int audioOn = PlayerPrefs.GetInt("Audio");
		if (audioOn == 1)
		{
			musicButton.image.sprite = play;
			aud.Play();
			aud.loop = true;
			return;
		}
		musicButton.image.sprite = mute;
	}
 
	public void LevelsButton()
	{
		// The back bool for this panel is cleared first, so both bools for the panel are never set
		// at the same time.
		anim.SetBool("BackLevelsPress", false);
		anim.SetBool("LevelButtonPress",true);
		state = "levels";
	}

	public void AboutButton()
	{
		anim.SetBool("BackAboutPress", false);
		anim.SetBool("AboutButtonPress", true);
		state = "about";
	}

	public void BackButton()
	{
		if(state == "levels")
        {
			anim.SetBool("LevelButtonPress", false);
			anim.SetBool("BackLevelsPress", true);
			state = "main";
		}else if(state == "about")
        {
			anim.SetBool("AboutButtonPress", false);
			anim.SetBool("BackAboutPress", true);
			state = "main";
		}
	}
	public void LoadLevel(string level){
		Application.LoadLevel(level);
	}
 
	public void Mute()
	{
		int audioOn = PlayerPrefs.GetInt("Audio");
		if (audioOn == 1)
		{
			musicButton.image.sprite = mute;
			aud.Pause();
			PlayerPrefs.SetInt("Audio", 0);
			return;
		}
		musicButton.image.sprite = play;
		aud.Play();
		aud.loop = true;
		PlayerPrefs.SetInt("Audio", 1);
	}
 
	public void ExitGame()
	{

		Application.Quit();

	}


}
