/*
 * Runs PlayUI through GamePlayScene the way the example does, with a fresh Start followed by
 * steps, and checks the objects, flags and static settings each level or button leaves behind.
 * Start resets only PlayUI's flags, the ad lists, the requests, realTime and Level.
 * Time.timeScale, the volume and the steering flags therefore carry over between tests, and the
 * first test shows that loading a level puts them back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// PlayUI, the engine stand-in, RCC_Settings and AdsScript keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What PlayUI does, each run as the example runs it: a fresh start, then steps.</summary>
public class PlayUITests
{
	/// <summary>
	/// Keeps whichever scene each step returns, because a step that loads GamePlay hands back a new
	/// one.
	/// </summary>
	static GamePlayScene Run(int level, params string[] steps)
	{
		GamePlayScene scene = GamePlayScene.Start(level);
		foreach (string step in steps)
			scene = scene.Step(step);
		return scene;
	}

	static string Rect(Transform t)
	{
		RectTransform r = (RectTransform)t;
		return $"{r.anchorMin} {r.anchorMax} {r.pivot} {r.anchoredPosition}";
	}

	[Fact]
	public void StartLevelResetsAndSetsUpThatLevel()
	{
		// Sets wrong values first, so the checks after Run prove the level setup restores 1, 1 and
		// false rather than just finding defaults.
		Time.timeScale = AudioListener.volume = 0;
		RCC_Settings.Instance.useSteeringWheelForSteering = RCC_Settings.Instance.useAccelerometerForSteering = true;
		GamePlayScene scene = Run(3);
		Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
		Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering || RCC_Settings.Instance.useAccelerometerForSteering);
		Assert.Contains("Smart", AdsScript.BannersUp);
		// Level 3's list follows creation order: objects Build made inactive come first, then the
		// clone instantiated after them.
		Assert.Equal("AnimalCages[2] AnimalCages[3] LionWolfBear[3] Snow Level3Things(Clone)", string.Join(" ", scene.SwitchedOn()));
		Assert.Equal(scene.ui.TruckStartingPositions[0].transform.position, GameObject.Find("Truck").transform.position);
		Transform garage = GameObject.Find("TruckGarage").transform;
		Assert.False(garage.Find("Gate1").GetComponent<BoxCollider>().enabled);
		Assert.True(garage.Find("Gate2").GetComponent<BoxCollider>().enabled);
		Assert.Equal("159", scene.Step("1").ui.TimeText.text);
	}

	[Fact]
	public void LevelOneCountsDownOnlyAfterPlay()
	{
		// Level 1 waits on the instruction panel: ten seconds pass with no countdown text until
		// OnPlayClick.
		GamePlayScene scene = Run(1, "10");
		Assert.True(scene.ui.InstructionPanel.activeSelf);
		Assert.Equal("", scene.ui.TimeText.text);
		scene.Step("OnPlayClick").Step("1");
		Assert.False(scene.ui.InstructionPanel.activeSelf);
		Assert.Equal("179", scene.ui.TimeText.text);
	}

	[Fact]
	public void CountdownFailsTheLevelAtZero()
	{
		GamePlayScene scene = Run(2, "1");
		Assert.Equal("149", scene.ui.TimeText.text);
		// After 149 s in total, the text reads 1 and the level still runs. The next second reaches
		// 0 and fails it.
		scene.Step("148");
		Assert.Equal(("1", false), (scene.ui.TimeText.text, scene.ui.LevelFailPanel.activeSelf));
		scene.Step("1");
		Assert.Equal("0", scene.ui.TimeText.text);
		// Once the level has failed, the time scale is 0.0001, so one real second moves the
		// engine's scaled clock by only 0.0001 s.
		Assert.Equal((0.0001f, 0f), (Time.timeScale, AudioListener.volume));
		Assert.False(scene.ui.Game_Play_Penal.activeSelf);
		Assert.True(scene.ui.LevelFailPanel.activeSelf);
		Assert.Equal(new[] { "LevelFail" }, AdsScript.AdsShown);
		Assert.Contains("BottomRight", AdsScript.BannersUp);
	}

	[Fact]
	public void SnowLevel()
	{
		PlayUI ui = Run(8).ui;
		Assert.Equal(ui.SnowTex, ui.trn.terrainData.splatPrototypes.Select(p => p.texture));
		Assert.Equal(ui.SnowRoad, ui.RoadMat.GetTexture("_MainTex"));
		Assert.True(GameObject.Find("Truck").transform.Find("Snow").gameObject.activeSelf);
		Assert.Equal((ui.SnowSky, 0.5f), (RenderSettings.skybox, ui.DirLight.intensity));
	}

	[Fact]
	public void RainLevelThundersEveryCycle()
	{
		GamePlayScene scene = Run(7);
		PlayUI ui = scene.ui;
		AudioSource sky = ui.DirLight.GetComponent<AudioSource>();
		Assert.Equal(ui.RainRoad, ui.RoadMat.GetTexture("_MainTex"));
		Assert.True(GameObject.Find("Truck").transform.Find("Rain").gameObject.activeSelf);
		Assert.Equal((ui.RainSky, 0.3f, ui.ThunderSound), (RenderSettings.skybox, ui.DirLight.intensity, sky.lastPlayed));
		// Each step ends exactly on the next due time, and Pass resumes a coroutine whose wait
		// ends at the step's end. Intensity stays 0.3 until 3.0 s, then goes to 1.2, 1, 0.5, 1.5
		// and back to 0.3, one change every 0.3 s.
		foreach ((string seconds, float intensity) in new[] { ("2.9", 0.3f), ("0.1", 1.2f), ("0.3", 1f), ("0.3", 0.5f), ("0.3", 1.5f), ("0.3", 0.3f) })
		{
			scene.Step(seconds);
			Assert.Equal(intensity, ui.DirLight.intensity);
		}
		// At 4.2 + 14.9 = 19.1 s the rain clip has replaced the thunder. At 19.2 s, 0.1 s later,
		// the thunder plays again.
		scene.Step("14.9");
		Assert.Equal(ui.RainSound, sky.lastPlayed);
		scene.Step("0.1");
		Assert.Equal(ui.ThunderSound, sky.lastPlayed);
	}

	[Fact]
	public void FogLevel()
	{
		PlayUI ui = Run(4).ui;
		Assert.Equal((ui.RainSky, 0.3f, true), (RenderSettings.skybox, ui.DirLight.intensity, RenderSettings.fog));
	}

	[Fact]
	public void NightLevel()
	{
		PlayUI ui = Run(5).ui;
		// Transform.Find also sees inactive children, so this checks that HeadLights itself was
		// switched on.
		Assert.True(GameObject.Find("TruckBody").transform.Find("HeadLights").gameObject.activeSelf);
		Assert.Equal((ui.NightSky, 0.2f, 0.8f), (RenderSettings.skybox, ui.DirLight.intensity, RenderSettings.ambientIntensity));
	}

	[Fact]
	public void FarmsPlayTheSmallAnimals()
	{
		PlayUI ui = Run(10).ui;
		Assert.All(new[] { ui.AnimalFarms[1], ui.AnimalFarms[2] }, farm => Assert.Equal(ui.SmallAnimalsSound, farm.GetComponent<AudioSource>().lastPlayed));
	}

	[Fact]
	public void PauseFreezesAndResumeUndoesIt()
	{
		// 3600 real seconds at time scale 0.0001 advance scaled time by 0.36 s, which falls short
		// of the next tick, so the text stays 149.
		GamePlayScene scene = Run(2, "1", "OnPause", "3600");
		Assert.Equal(("149", 0.0001f, 0f), (scene.ui.TimeText.text, Time.timeScale, AudioListener.volume));
		Assert.Equal((false, true), (scene.ui.Game_Play_Penal.activeSelf, scene.ui.PausePanel.activeSelf));
		Assert.Equal(new[] { "LevelCompleteOrPause" }, AdsScript.AdsShown);
		Assert.Contains("BottomRight", AdsScript.BannersUp);
		scene.Step("OnResume").Step("1");
		Assert.Equal(("148", 1f, 1f), (scene.ui.TimeText.text, Time.timeScale, AudioListener.volume));
		Assert.Equal((true, false), (scene.ui.Game_Play_Penal.activeSelf, scene.ui.PausePanel.activeSelf));
		Assert.DoesNotContain("BottomRight", AdsScript.BannersUp);
	}

	[Fact]
	public void ChangeCamSwitchesAndShowsItsInstructionForFiveSeconds()
	{
		// At 4.9 s the camera instruction is still up, and the 0.1 s step that reaches 5.0 hides
		// it.
		GamePlayScene scene = Run(6, "ChangeCam", "4.9");
		PlayUI ui = scene.ui;
		Assert.Equal((true, false, true), (ui.OrbitCam.activeSelf, ui.RccCam.activeSelf, ui.CameraInstructionPanel.activeSelf));
		scene.Step("0.1");
		Assert.False(ui.CameraInstructionPanel.activeSelf);
		scene.Step("ChangeCam");
		Assert.Equal((false, true, false), (ui.OrbitCam.activeSelf, ui.RccCam.activeSelf, ui.CameraInstructionPanel.activeSelf));
	}

	[Fact]
	public void ChangeControlsCyclesButtonsWheelTilt()
	{
		GamePlayScene scene = Run(6);
		PlayUI ui = scene.ui;
		string right = "(1.00, 0.00) (1.00, 0.00) (1.00, 0.00) ", left = "(0.00, 0.00) (0.00, 0.00) (0.00, 0.00) ";
		// Three presses cycle through wheel, tilt and back to buttons. After each press, the
		// sprite shows the mode the next press selects.
		foreach ((bool wheel, bool tilt, string race, string brake, Sprite next) in new[] {
			(true, false, right + "(-26.00, 216.00)", right + "(-26.00, 0.00)", ui.Tilt),
			(false, true, right + "(-16.00, 25.00)", left + "(20.00, 25.00)", ui.Arrow),
			(false, false, right + "(-26.00, 216.00)", right + "(-26.00, 0.00)", ui.Steer) })
		{
			scene.Step("ChangeControls");
			Assert.Equal((wheel, tilt), (RCC_Settings.Instance.useSteeringWheelForSteering, RCC_Settings.Instance.useAccelerometerForSteering));
			Assert.Equal((race, brake, next), (Rect(ui.Race), Rect(ui.Brake), ui.TiltArrowSteer.image.sprite));
		}
	}

	[Fact]
	public void RestartLoadsTheSameLevelAgain()
	{
		GamePlayScene before = Run(5, "10", "OnPause");
		// OnRestart asks for GamePlay, so Step loads a new scene with a new PlayUI at the stored
		// level 5.
		GamePlayScene after = before.Step("OnRestart").Step("1");
		Assert.NotSame(before.ui, after.ui);
		Assert.DoesNotContain("BottomRight", AdsScript.BannersUp);
		Assert.Equal((5, "149", 1f), (PlayerPrefs.GetInt("Level"), after.ui.TimeText.text, Time.timeScale));
	}

	[Fact]
	public void ReplayAfterLevelCompleteLoadsTheStoredLevelLessOne()
	{
		// Replay stores level 3 less one and reloads, so the new scene gets level 2's objects and
		// its rain sky.
		GamePlayScene scene = Run(3, "OnLevelCompleteReplay");
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Equal("AnimalFarms[0] AnimalFarms[3] SmallAnimals[0] Rain IdleSmallAnimalsFarm1(Clone) IdleSmallAnimalsFarm4(Clone) Level2Things(Clone)", string.Join(" ", scene.SwitchedOn()));
		Assert.Equal(scene.ui.RainSky, RenderSettings.skybox);
	}

	[Fact]
	public void NextLevelGoesToTheMainMenu()
	{
		// A request other than GamePlay is not loaded and stays in Application.requestedLevel.
		Run(2, "OnPause", "OnNextLevelClick");
		Assert.True(PlayUI.IsNextLevelButtonClicked);
		Assert.DoesNotContain("BottomRight", AdsScript.BannersUp);
		Assert.Equal("MainMenu", Application.requestedLevel);
	}

	[Fact]
	public void HomeGoesToLoading()
	{
		Run(2, "OnPause", "OnHomeBtnClick");
		Assert.True(PlayUI.IsSplashShow);
		Assert.Equal(new[] { "Center" }, AdsScript.BannersUp);
		Assert.Equal("Loading", Application.requestedLevel);
	}

	[Fact]
	public void RateUsOpensTheStorePage()
	{
		Run(2, "OnRateUsClick");
		Assert.Equal("https://play.google.com/store/apps/details?id=YOUR_APP_ID", Application.openedURL);
	}

	[Fact]
	public void LevelOutsideOneToTwentySwitchesNothingOn()
	{
		// Level 0 sets nothing up: after 300 s nothing is switched on and no countdown shows.
		GamePlayScene scene = Run(0, "300");
		Assert.Empty(scene.SwitchedOn());
		Assert.Equal("", scene.ui.TimeText.text);
	}

	[Theory]
	[InlineData(12)]
	[InlineData(14)]
	[InlineData(16)]
	[InlineData(17)]
	[InlineData(18)]
	[InlineData(19)]
	public void RepeatLevelSetsWhatTheLevelTenLowerSets(int level)
	{
		// Each report is captured as a string before the next Run's Start clears the static state.
		string lower = Run(level - 10, "1").Report(), repeat = Run(level, "1").Report();
		// Compares from the first newline on, so the line with the level and elapsed time is left
		// out and everything else must match.
		Assert.Equal(lower.Substring(lower.IndexOf('\n')), repeat.Substring(repeat.IndexOf('\n')));
	}
}
