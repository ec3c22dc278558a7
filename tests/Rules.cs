/*
 * Checks the rules the Jobs flows rest on: how level progress is saved, damage while paused, the
 * two ways a hunt ends, misses and wild-animal kills, and the night stage's own keys.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class Rules : Play
{
	/// <summary>
	/// Level Complete starts at 5. Finishing level 2 sets Level Number to 3, while Level Complete
	/// stays at 5 rather than becoming 4.
	/// </summary>
	[Fact]
	public void MissionCompleteMovesOnlyTheLevelWhenLevelCompleteIsFurtherAhead()
	{
		PlayerPrefs.SetInt("Level Complete", 5);
		Hunt(2);
		Open("LevelComplete");
		Assert.Equal(3, Pref("Level Number"));
		Assert.Equal(5, Pref("Level Complete"));
	}

	/// <summary>
	/// CalculatePlayerHealth with 5 changes nothing while paused; after Resume it takes health from
	/// 100 to 95.
	/// </summary>
	[Fact]
	public void DamageIsSkippedWhilePaused()
	{
		Hunt(1);
		Scenes.Press("btnPause");
		GameObject.Find("Game Manager").SendMessage("CalculatePlayerHealth", 5);
		Assert.Equal(100f, Game.PlayerHealth);
		Scenes.Press("Resume");
		GameObject.Find("Game Manager").SendMessage("CalculatePlayerHealth", 5);
		Assert.Equal(95f, Game.PlayerHealth);
	}

	/// <summary>
	/// The hunt ends either with 1 second left or with 3 health while Fire is held and the animals
	/// charge. Either way it ends within 6 seconds, and the time left stays frozen afterwards.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void HuntEndsWhenTimeOrHealthRunsOutAndTimeStops(bool byHealth)
	{
		Hunt(1);
		if (byHealth)
		{
			Game.PlayerHealth = 3f;
			Scenes.Hold("Fire");
		}
		else Game.gameTime = 1f;
		Scenes.Wait(6f);
		Assert.True(Game.isDead && Up("GameOver") && Up("AdmobAds"));
		Assert.Equal(0f, Time.timeScale);
		float left = Game.gameTime;
		Scenes.Wait(1f);
		Assert.Equal(left, Game.gameTime);
	}

	/// <summary>
	/// A miss plays the gun and sets isAttack but scores 0. The bear falls to the third shot for
	/// 1000 points without counting toward EnemiesDied.
	/// </summary>
	[Fact]
	public void AMissOnlyFiresAndAWildAnimalFallsToTheThirdShot()
	{
		Hunt(1);
		Scenes.Aim("PlayerPoint5");
		Scenes.Press("Fire");
		Assert.True(Find<AudioSource>("Weapons").isPlaying && Game.isAttack);
		Assert.Equal(0, Game.gameScore);
		for (int shot = 1; shot <= 3; shot++)
		{
			Assert.Equal(0, Game.animalskilled);
			Shoot("BEAR");
		}
		Assert.Equal(1, Game.animalskilled);
		Assert.Equal(0, Game.EnemiesDied);
		Assert.Equal(1000, Game.gameScore);
		Assert.False(Up("BEAR"));
	}

	/// <summary>
	/// Night level 2 gives 3 targets. Completing it saves Level Num = 3 and Level Completed = 4,
	/// and Next opens night level 3 with 4 targets.
	/// </summary>
	[Fact]
	public void NightStageLeadsThroughItsLevelsToANightHuntThatGoesOn()
	{
		PlayerPrefs.SetInt("NightVisionGun", 1);
		PlayerPrefs.SetInt("Level Number", 1);
		PlayerPrefs.SetInt("Level Completed", 3);
		Scenes.Start("StageSelection");
		Scenes.Press("NightScene");
		Scenes.Press("2");
		Assert.Equal("NightScene", Application.loadedLevelName);
		Assert.Equal(3, Game.totalTargets);
		Shoot("Deer 1");
		Assert.Equal(1, Game.EnemiesDied);
		Open("LevelComplete");
		Assert.Equal(3, Pref("Level Num"));
		Assert.Equal(4, Pref("Level Completed"));
		Scenes.Press("Next");
		Assert.Equal("NightScene", Application.loadedLevelName);
		Assert.Equal(4, Game.totalTargets);
	}
}
