/*
 * Drives the game through Host.Run as the example's input does, then checks the objects behind the
 * printed state. Each test starts from a freshly built Menu with no stored values. Expected
 * positions and times are worked out from 50 frames a second, the player's 15 units a second and
 * the placements Host builds.
 */
using UnityEngine;
using Xunit;

// The engine's state (time scale, stored values, the loaded scene) is shared, as in the game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: its scenes, its commands, 50 frames a second.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every one. timeScale is reset
	/// because a pause leaves it at 0, and clearing PlayerPrefs leaves no "Audio" key, as on a
	/// first run.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Application.quitting = false;
		Host.Load(0);
	}

	/// <summary>
	/// Only the last command's printed state is returned, or null when no command is given.
	/// </summary>
	private static string Run(params string[] commands)
	{
		string shown = null;
		foreach (string command in commands)
			shown = Host.Run(command);
		return shown;
	}

	/// <summary>
	/// The player is read anew each time, so after a retry it is the new scene's player.
	/// </summary>
	private static PlayerControler Player => Host.level.player;

	private static Vector3 Position => Player.transform.position;

	/// <summary>
	/// Inactive objects stay in Engine.objects, so a vanished coin or bomb is still found.
	/// </summary>
	private static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

	[Fact]
	public void MenuStartPlaysLoopingMusicOnFirstRunAndNoneWhenAudioIsStoredOff()
	{
		Assert.True(Host.menu.aud.isPlaying);
		Assert.True(Host.menu.aud.loop);
		Assert.Same(Host.menu.play, Host.menu.musicButton.image.sprite);

		PlayerPrefs.SetInt("Audio", 0);
		Host.Load(0);
		Assert.False(Host.menu.aud.isPlaying);
		Assert.Same(Host.menu.mute, Host.menu.musicButton.image.sprite);
	}

	[Fact]
	public void BackClosesOnlyThePanelThatIsOpen()
	{
		Animator anim = Host.menu.anim;
		Run("back");
		Assert.False(anim.GetBool("BackLevelsPress") || anim.GetBool("BackAboutPress"));

		Run("levels");
		Assert.True(anim.GetBool("LevelButtonPress"));
		Run("back");
		Assert.False(anim.GetBool("LevelButtonPress"));
		Assert.True(anim.GetBool("BackLevelsPress"));
		Assert.False(anim.GetBool("BackAboutPress"));

		Run("about");
		Assert.True(anim.GetBool("AboutButtonPress"));
		Run("back");
		Assert.False(anim.GetBool("AboutButtonPress"));
		Assert.True(anim.GetBool("BackAboutPress"));
	}

	[Fact]
	public void MuteTogglesTheSpriteTheMusicAndTheStoredFlag()
	{
		Assert.Equal("Menu: music button mute", Run("mute"));
		Assert.False(Host.menu.aud.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("Audio"));

		Assert.Equal("Menu: music button play", Run("mute"));
		Assert.True(Host.menu.aud.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("Audio"));
	}

	[Fact]
	public void MenuLoadsOnlyScenesInTheBuildAndExitQuits()
	{
		Assert.Equal("no scene 'Level2' in the build", Run("load Level2"));
		Assert.Equal("no command 'up' in Menu", Run("up"));
		// exit only sets Application.quitting, and Host.Run keeps working because only Main's loop
		// checks that flag.
		Run("exit");
		Assert.True(Application.quitting);

		Assert.StartsWith("Level1:", Run("load Level1"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("no command 'levels' in Level1", Run("levels"));
	}

	[Fact]
	public void LevelStartsAtScoreZeroAndLifeHundredAndFadesAfterFiveSeconds()
	{
		Assert.Equal("Level1: player (0.0, 0.0, 0.0) life 100 score 0 blast '' end '' pause button pause", Run("load Level1"));
		// 4.9 s is 245 frames, and the next 0.2 s brings the count to 255, on either side of the
		// five-second mark.
		Run("wait 4.9");
		Assert.False(Host.level.anim.GetBool("FadePar"));
		Run("wait 0.2");
		Assert.True(Host.level.anim.GetBool("FadePar"));
	}

	[Fact]
	public void PlayerFliesForwardWithTheCameraAndSteersUpAndDown()
	{
		Run("load Level1", "wait 1");
		// 50 frames of 0.02 s at 15 units a second give x 15, and the camera, 10 ahead, is at 25.
		Assert.Equal(15f, Position.x, 2);
		Assert.Equal(25f, Host.level.cameraController.transform.position.x, 2);

		Run("up", "wait 0.1");
		Assert.Equal(3f, Position.y, 2);
		Run("down", "wait 0.2");
		Assert.Equal(-3f, Position.y, 2);
		Run("release", "wait 0.5");
		Assert.Equal(-3f, Position.y, 2);
	}

	[Fact]
	public void EachCoinScoresTenOnceAndVanishes()
	{
		Run("load Level1", "wait 2");
		Assert.Equal("10", Host.level.scoreText.text);
		Assert.False(Find("Coin1").activeSelf);
		// Coin2 at x 60 is reached at x 59, about 3.93 s in, inside this second wait.
		Run("wait 2");
		Assert.Equal("20", Host.level.scoreText.text);
	}

	[Fact]
	public void AmmoAddsBlastsAndAttackSpendsOneForOneSecond()
	{
		Run("load Level1", "attack");
		Assert.False(Player.isAttacking());

		// Ammo1 at x 45 is met near 2.93 s and Ammo2 at x 75 near 4.93 s.
		Run("wait 3");
		Assert.Equal("Blast: 1", Host.level.blastText.text);
		Run("wait 2");
		Assert.Equal("Blast: 2", Host.level.blastText.text);

		Run("attack", "wait 0.9");
		Assert.True(Player.isAttacking());
		Assert.Equal("Blast: 1", Host.level.blastText.text);
		// 1.1 s after the first attack, the second one spends the last blast, and the text becomes
		// empty rather than "Blast: 0".
		Run("wait 0.2", "attack");
		Assert.Equal("", Host.level.blastText.text);
		Run("wait 1.1");
		Assert.False(Player.isAttacking());
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void BombWithinFiveCostsTenLifeAndExplodesWithSoundOnlyWithAudioOn(int audio)
	{
		PlayerPrefs.SetInt("Audio", audio);
		// After 7.6 s the player is at x 114, 6 from Bomb1; 0.2 s later it is at 117, within five.
		Run("load Level1", "wait 7.6");
		Assert.Equal("100", Host.level.life.text);

		GameObject bomb = Find("Bomb1");
		Run("wait 0.2");
		Assert.Equal("90", Host.level.life.text);
		Assert.False(bomb.activeSelf);
		Assert.True(bomb.GetComponent<Animator>().GetBool("Explode"));
		Assert.Equal(audio == 1, bomb.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void AttackingClearsABombWithinTwentyForFifteenPointsWithoutDamage()
	{
		// At 7 s the player is at x 105, 15 from Bomb1, and holds two blasts. The score of 35 is
		// both coins' 20 plus 15.
		Run("load Level1", "wait 7", "attack", "wait 0.02");
		Assert.False(Find("Bomb1").activeSelf);
		Assert.Equal("35", Host.level.scoreText.text);
		Assert.Equal("100", Host.level.life.text);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void WindMovesThePlayerForFiveSecondsWithSoundOnlyWithAudioOn(int audio)
	{
		PlayerPrefs.SetInt("Audio", audio);
		// The wind is first met about 5.9 s in, so at 5.8 s y is still 0, and 11.3 s is past the
		// wind's five seconds.
		Run("load Level1", "wait 5.8");
		Assert.Equal(0f, Position.y, 2);
		Run("wait 5.5");
		Assert.Equal(2.5f, Position.y, 1);
		Assert.Equal(audio == 1, Host.level.wind.GetComponent<AudioSource>().isPlaying);
		Run("wait 1");
		Assert.Equal(2.5f, Position.y, 1);
	}

	[Fact]
	public void BoostAddsFiveUnitsASecondForFiveSeconds()
	{
		Run("load Level1", "boost", "wait 5");
		// Five seconds at 20 units a second give x 100, and one more second at 15 gives 115.
		Assert.Equal(100f, Position.x, 1);
		Run("wait 1");
		Assert.Equal(115f, Position.x, 0);
	}

	[Theory]
	[InlineData("Game Over", "up", "wait 1")]
	[InlineData("Game Over", "boost", "wait 5", "boost", "wait 2")]
	[InlineData("Victory!", "wait 14")]
	public void DeathBarLeavingTheViewAndVictoryBarEndTheGameAndStopTheCamera(string end, params string[] commands)
	{
		Run("load Level1");
		Run(commands);
		Assert.Equal(end, Host.level.endText.text);
		Assert.True(Host.level.anim.GetBool("EndPar"));
		// Life above 0 shows the ending was not reached by life running out.
		Assert.True(Player.life > 0);
		Vector3 camera = Host.level.cameraController.transform.position;
		Run("wait 1");
		Assert.Equal(camera, Host.level.cameraController.transform.position);
	}

	[Fact]
	public void LifeDownToZeroIsGameOver()
	{
		Run("load Level1");
		Player.TakeDamage(100);
		Run("wait 0.02");
		Assert.Equal("Game Over", Host.level.endText.text);
		Assert.False(Player.gameObject.activeSelf);
	}

	[Fact]
	public void PauseInTheWindHoldsThePlayerUntilResumedThenTheWindRunsOut()
	{
		Run("load Level1", "wait 7");
		Vector3 held = Position;
		Assert.EndsWith("pause button play", Run("pause"));
		Assert.Equal(0f, Time.timeScale);
		// With timeScale at 0 the 150 frames have a deltaTime of 0, so nothing moves.
		Run("wait 3");
		Assert.Equal(held, Position);

		Assert.EndsWith("pause button pause", Run("pause"));
		Assert.Equal(1f, Time.timeScale);
		Run("wait 5");
		Assert.Equal(2.5f, Position.y, 1);
		// Five seconds at 15 units a second after resuming add 75.
		Assert.Equal(held.x + 75f, Position.x, 1);
	}

	[Fact]
	public void RetryStartsTheLevelOverAndMenuGoesBack()
	{
		Run("load Level1", "wait 2", "retry");
		// "wait 0" runs no frame and only prints the new scene's state.
		Assert.Equal("Level1: player (0.0, 0.0, 0.0) life 100 score 0 blast '' end '' pause button pause", Run("wait 0"));
		Assert.True(Find("Coin1").activeSelf);

		Assert.Equal("Menu: music button play", Run("menu"));
		Assert.Equal(0, Application.loadedLevel);
	}
}
