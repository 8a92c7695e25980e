/*
 * Drives whole scenes through the Host and Engine stubs and checks their visible state. Host.Start
 * loads a scene, and Host.Do sends commands: button names, key names, "wait N" to advance time,
 * "set key value" to write PlayerPrefs, and "Touch x y" to move the stick. Engine.Frame runs one
 * frame directly. Each test checks objects, counters, PlayerPrefs and the loaded level name, so
 * the tests depend on shared static engine state.
 */
using System.IO;
using System.Linq;
using firearrows;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
	/// <summary>
	/// Searches Engine.objects, so it also finds objects that are inactive, such as panels that are
	/// hidden.
	/// </summary>
	static GameObject Named(string name)
	{
		return Engine.objects.First(o => o.name == name);
	}

	/// <summary>
	/// Searches only Engine.Live(), and returns the first live component of type T.
	/// </summary>
	static T Find<T>()
	{
		return Engine.Live().OfType<T>().First();
	}

	[Fact]
	public void MainMenuButtons()
	{
		TextWriter console = System.Console.Out;
		StringWriter output = new StringWriter();
		// Console output is captured because share, OpenURL and Quit only print. It is restored
		// before the level change.
		System.Console.SetOut(output);
		Host.Start("menuscene");
		Host.Do("sound");
		// Pressing sound once stores 1 and disables the menu's audio.
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.False(Named("MenuGameManager").GetComponent<AudioSource>().enabled);
		Host.Do("Zombie");
		Assert.True(Named("TextComingSoon").activeSelf);
		// The "coming soon" text hides itself after two seconds.
		Host.Do("wait 2");
		Assert.False(Named("TextComingSoon").activeSelf);
		Host.Do("Escape");
		Assert.True(Named("QuitPanel").activeSelf);
		Assert.False(Named("MenuPanel").activeSelf);
		Host.Do("no");
		Assert.False(Named("QuitPanel").activeSelf);
		Host.Do("share");
		Host.Do("more");
		Host.Do("yes");
		Assert.Contains("Share: ", output.ToString());
		Assert.Contains("OpenURL https://play.google.com/store/apps/dev", output.ToString());
		Assert.Contains("Quit", output.ToString());
		System.Console.SetOut(console);
		Host.Do("City");
		Assert.Equal("cityLevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void MenuShowsBannerThenInterstitialAndPlayHidesIt()
	{
		Host.Start("menuscene");
		int interstitials = AdsManager.interstitials;
		// The banner is not shown at 0.4 s but is shown at 0.5 s. The interstitial count rises
		// only by 0.6 s.
		Host.Do("wait 0.4");
		Assert.False(AdsManager.bannerView.shown);
		Host.Do("wait 0.1");
		Assert.True(AdsManager.bannerView.shown);
		Assert.Equal(interstitials, AdsManager.interstitials);
		Host.Do("wait 0.1");
		Assert.Equal(interstitials + 1, AdsManager.interstitials);
		Host.Do("play");
		Assert.False(AdsManager.bannerView.shown);
		Assert.Equal("cityLevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void CitySelectionUnlocksAndLoadsLevels()
	{
		Host.Start("cityLevelSelection");
		// With level1 set to 1, button 0 is enabled with its lock child hidden. Button 1 stays
		// disabled with its lock child shown.
		Host.Do("set level1 1");
		MenuGameManager menu = Find<MenuGameManager>();
		Assert.True(menu.button[0].GetComponent<Button>().enabled);
		Assert.False(menu.button[0].transform.GetChild(0).gameObject.activeSelf);
		Assert.False(menu.button[1].GetComponent<Button>().enabled);
		Assert.True(menu.button[1].transform.GetChild(0).gameObject.activeSelf);
		Host.Do("four");
		Assert.True(menu.TextComingSoon.activeSelf);
		menu.two();
		Assert.True(menu.loading[1].activeSelf);
		// The loading overlay appears at once, and the level loads only on the next frame.
		Engine.Frame(Host.FrameLength);
		Assert.Equal("Level2", Application.loadedLevelName);

		Host.Start("cityLevelSelection");
		Host.Do("Escape");
		Assert.Equal("menuscene", Application.loadedLevelName);

		Host.Start("cityLevelSelection");
		// Escape is held for two frames. The first frame returns to the menu, and the held key
		// must not then open the menu's quit panel.
		for (int held = 0; held < 2; held++)
		{
			Engine.keys.Add(KeyCode.Escape);
			Engine.Frame(Host.FrameLength);
		}
		Assert.Equal("menuscene", Application.loadedLevelName);
		Assert.False(Named("QuitPanel").activeSelf);
	}

	[Fact]
	public void LevelCountsThenEndsOnWinOrFail()
	{
		Host.Start("Level2");
		// With sound set to 1, the game's own AudioSource is off. The clip playing is one of the
		// first three clips.
		Host.Do("set sound 1");
		GameManagerScript game = Find<GameManagerScript>();
		Assert.Contains(game.AudioSourceObject.clip, game.clips.Take(3));
		Assert.False(game.GetComponent<AudioSource>().enabled);
		Assert.Equal(new[] { "3", "10", "30" }, new[] { game.RemainingEnemies.text, game.NumberOfBulletsLeft.text, game.BulletsToReload.text });
		Assert.True(game.Objective.activeSelf);
		Host.Do("wait 2");
		Assert.False(game.Objective.activeSelf);

		int interstitials = AdsManager.interstitials;
		foreach (ShredMesh enemy in Engine.Live().OfType<ShredMesh>())
			enemy.BlowMeUp();
		// After all three enemies explode, 1.2 s is enough to show the complete panel, unlock
		// level2, play clip 3 or 4, show one interstitial and pause time.
		Host.Do("wait 1.2");
		Assert.True(game.completePanel.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("level2"));
		Assert.Contains(game.AudioSourceObject.clip, game.clips.Skip(3).Take(2));
		Assert.Equal(interstitials + 1, AdsManager.interstitials);
		Assert.Equal(0, Time.timeScale);

		Host.Start("Level1");
		game = Find<GameManagerScript>();
		game.failed = true;
		// A failed level shows the failed panel, not the complete panel, plays a clip from index 5
		// on, and also stops time.
		Host.Do("wait 0.3");
		Assert.True(game.FailedPanel.activeSelf);
		Assert.False(game.completePanel.activeSelf);
		Assert.Contains(game.AudioSourceObject.clip, game.clips.Skip(5));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void ShreddingLeavesOnePieceATriangleAndDestroysTheEnemy()
	{
		Host.Start("Level1");
		Host.Do("wait 0");
		GameObject enemy = Named("Enemy1");
		Find<ShredMesh>().BlowMeUp();
		// The explosion creates two "Triangle" objects. The enemy is hidden at once but is
		// destroyed only after 0.8 s, which drops the remaining count from 3 to 2.
		Assert.Equal(2, Engine.objects.Count(o => o.name.StartsWith("Triangle")));
		Assert.False(enemy.GetComponent<MeshRenderer>().enabled);
		Assert.Contains(enemy, Engine.objects);
		Host.Do("wait 0.8");
		Assert.DoesNotContain(enemy, Engine.objects);
		Assert.Equal("2", Find<GameManagerScript>().RemainingEnemies.text);
	}

	[Fact]
	public void PlayerStopsAtWaveWaypointAndResumesOncePerWave()
	{
		Host.Start("Level1");
		Host.Do("wait 3");
		hoMove mover = Find<Handler1>().hoScript;
		// By 3 s the mover has reached waypoint 10 and been disabled to wait for the wave.
		Assert.Equal(10, mover.currentPoint);
		Assert.False(mover.enabled);
		Host.Do("set waveis 1");
		Assert.True(mover.enabled);
		// One frame after waveis is set, the mover has passed x = 10 and is disabled again, so
		// each wave releases it only once.
		Host.Do("wait 0");
		Assert.True(mover.transform.position.x > 10);
		Assert.False(mover.enabled);
	}

	[Fact]
	public void TargetsRotateEveryFifteenSeconds()
	{
		Host.Start("Level1");
		// At 14.8 s all 7 targets are active. By 15 s only one is.
		Host.Do("wait 14.8");
		Assert.Equal(7, Find<TargetHandler>().Targets.Count(t => t.activeSelf));
		Host.Do("wait 0.2");
		TargetHandler targets = Find<TargetHandler>();
		Assert.Equal(1, targets.Targets.Count(t => t.activeSelf));
		// The selection is random, so select is called up to 200 times until target 6 comes up.
		for (int i = 0; i < 200 && !targets.Targets[6].activeSelf; i++)
			Engine.Call(targets, "select");
		Assert.True(targets.Targets[6].activeSelf);
	}

	[Fact]
	public void TouchControlsFollowTheStickAndTheScreen()
	{
		Host.Start("Level1");
		Host.Do("Touch 0.5 -1");
		InputControl input = Find<InputControl>();
		// The stick's x input is negated, so 0.5 gives -0.5, while y is passed through as -1.
		Assert.Equal(-0.5f, input.moveX);
		Assert.Equal(-1f, input.moveY);
		Assert.Equal(new Rect(20.48f, 23.04f, 192f, 192f).ToString(), Find<GuiTextrResize>().txtr.pixelInset.ToString());
		GUITexture knob = Find<GuiTextrResizeMove>().txtr;
		Assert.Equal(new Rect(60.16f, 60.16f, 115.2f, 115.2f).ToString(), knob.pixelInset.ToString());
		// The knob texture stays hidden until ShowJoyStick is sent.
		Assert.False(knob.enabled);
		Host.Do("ShowJoyStick");
		Assert.True(knob.enabled);
	}

	[Fact]
	public void CameraShakesWithinItsAmountThenSettles()
	{
		Host.Start("Level1");
		Transform camera = Find<shakerJS>().transform;
		for (int i = 0; i < 10; i++)
		{
			Host.Do("wait 0");
			// Across ten frames, the camera's offset never exceeds 0.7 from its rest position.
			Assert.InRange(Vector3.Distance(camera.localPosition, Vector3.zero), 0f, 0.7f);
		}
		Host.Do("wait 1");
		// After one more second the camera is back exactly at zero.
		Assert.Equal(Vector3.zero, camera.localPosition);
	}

	[Fact]
	public void AnimalPackSelectionUnlocksAndLoads()
	{
		Host.Start("main menu");
		Host.Do("set level3 1");
		// Only level 3's button is unlocked by the flag. Level 2 stays hidden.
		Assert.True(Named("Levelbtn3").activeSelf);
		Assert.False(Named("Locked3").activeSelf);
		Assert.False(Named("Levelbtn2").activeSelf);
		Host.Do("Level4");
		Assert.Equal("Animal pack 4", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingScreenDrawsProgressThenLoads()
	{
		Host.Start("Loading");
		Host.Do("set changeposition 1");
		Host.Do("wait 0");
		// One frame after changeposition is set, two textures are drawn and Level1 is loaded as
		// level index 2.
		Assert.Equal(2, GUI.drawn.Count(d => d.StartsWith("texture")));
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void KillCountCompletesTheLevelAtItsTarget()
	{
		Host.Start("Level1");
		Host.Do("wait 0");
		LevelComplete level = Find<LevelComplete>();
		// A kill count of 13 is one short of the target, and 14 completes the level.
		level.kill = 13;
		Host.Do("checkstatus");
		Assert.False(Named("completePanel").activeSelf);
		level.kill = 14;
		Host.Do("checkstatus");
		Assert.True(Named("completePanel").activeSelf);
	}
}
