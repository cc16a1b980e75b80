/*
 * Stands up the GamePlay scene on the engine host and drives PlayUI through it. Load empties the
 * scene, Build creates the named objects and fills PlayUI's fields, and only then is PlayUI's
 * Awake invoked. Step either lets decimal seconds pass on the engine clock or invokes a method
 * declared on PlayUI, and when GamePlay was requested it reloads and returns a new instance. Start
 * also clears the static flags, ad lists and requests an earlier run left, which Load keeps. Make
 * records each object's starting activity so that SwitchedOn and Report can show what changed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does what the engine does with the GamePlay scene, which is an engine scene and is not written
/// here: builds the objects PlayUI's fields and lookups need, wired as the scene would have them,
/// calls Awake, lets time pass and presses PlayUI's buttons.
/// </summary>
public class GamePlayScene
{
	public PlayUI ui;
	/// <summary>
	/// Holds the starting activity of each object made by Make. Clones and other objects created
	/// later are not keys, so GetValueOrDefault gives false and any of them that is active counts
	/// as switched on.
	/// </summary>
	readonly Dictionary<GameObject, bool> startedActive = new Dictionary<GameObject, bool>();

	/// <summary>A fresh run of the game at that level: what an earlier run in this process left is cleared.</summary>
	public static GamePlayScene Start(int level)
	{
		PlayUI.IsSplashShow = PlayUI.IsNextLevelButtonClicked = false;
		AdsScript.BannersUp.Clear();
		AdsScript.AdsShown.Clear();
		// A leftover "GamePlay" request would make the first Step reload as if a button had asked
		// for it.
		Application.requestedLevel = Application.openedURL = null;
		Engine.realTime = 0;
		// Load takes no parameter and reads the level from PlayerPrefs, so the level is stored
		// first. A reload from Step uses whatever the key holds at that time.
		PlayerPrefs.SetInt("Level", level);
		return Load();
	}

	/// <summary>Loads GamePlay with the stored Level: a new scene, then PlayUI's Awake.</summary>
	public static GamePlayScene Load()
	{
		Engine.NewScene();
		GamePlayScene scene = new GamePlayScene();
		scene.Build();
		// Awake runs once per load, after Build has filled the fields. Because it is non-public,
		// the lookup needs NonPublic binding.
		typeof(PlayUI).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(scene.ui, null);
		return scene;
	}

	/// <summary>
	/// One step: a number lets that many seconds of real time pass, a word presses the PlayUI button
	/// handler of that name. Returns the scene shown afterwards, a new one where GamePlay was loaded.
	/// </summary>
	public GamePlayScene Step(string step)
	{
		// InvariantCulture makes "2.9" parse the same in every locale. Decimal keeps sums exact,
		// so 2.9 then 0.1 ends on exactly 3.0 and a step can end precisely on a coroutine's due
		// time.
		if (decimal.TryParse(step, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal seconds))
			Engine.Pass(seconds);
		else
		{
			// Public and DeclaredOnly limit the words to PlayUI's own public instance methods, so
			// inherited members such as StartCoroutine can't be pressed. A method that needs
			// arguments fails at Invoke.
			MethodInfo handler = typeof(PlayUI).GetMethod(step, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (handler == null)
				throw new ArgumentException("PlayUI has no button handler " + step);
			handler.Invoke(ui, null);
		}
		// Other requests, such as MainMenu or Loading, stay set for the caller, and this same
		// scene is returned.
		if (Application.requestedLevel != "GamePlay")
			return this;
		Application.requestedLevel = null;
		return Load();
	}

	/// <summary>
	/// Creation order becomes the order of Engine.sceneObjects, which SwitchedOn and Report follow.
	/// Names matter because objects are looked up with GameObject.Find, which skips anything not
	/// active in the hierarchy.
	/// </summary>
	void Build()
	{
		GameObject canvas = Make("Canvas", true);
		ui = canvas.AddComponent<PlayUI>();
		ui.AnimalFarms = Many("AnimalFarms", 4);
		foreach (GameObject farm in ui.AnimalFarms)
			farm.AddComponent<AudioSource>();
		ui.AnimalCages = Many("AnimalCages", 4);
		ui.SmallAnimals = Many("SmallAnimals", 2);
		ui.HorseZebraCow = Many("HorseZebraCow", 4);
		ui.LionWolfBear = Many("LionWolfBear", 4);
		ui.BigAnimals = Many("BigAnimals", 4);
		ui.TruckStartingPositions = Many("TruckStartingPositions", 5, true);
		// Distinct positions let a check tell which start the truck got: i = 0 gives (100, 0, 0)
		// and i = 4 gives (500, 0, -200).
		for (int i = 0; i < 5; i++)
			ui.TruckStartingPositions[i].transform.position = new Vector3(100 * (i + 1), 0, -50 * i);
		ui.SnowSky = new Material { name = "SnowSky" };
		ui.NightSky = new Material { name = "NightSky" };
		ui.SunnySky = new Material { name = "SunnySky" };
		ui.RainSky = new Material { name = "RainSky" };
		ui.RoadMat = new Material { name = "RoadMat" };
		ui.RoadMat.SetTexture("_MainTex", new Texture { name = "Road" });
		ui.trn = Make("Terrain", true).AddComponent<Terrain>();
		ui.trn.terrainData = new TerrainData { splatPrototypes = new[] { new SplatPrototype { texture = new Texture2D { name = "Grass" } } } };
		ui.SnowTex = new[] { new Texture2D { name = "Snow1" }, new Texture2D { name = "Snow2" } };
		ui.DirLight = Make("DirLight", true).AddComponent<Light>();
		ui.DirLight.gameObject.AddComponent<AudioSource>();
		ui.SnowRoad = new Texture { name = "SnowRoad" };
		ui.RainRoad = new Texture { name = "RainRoad" };
		ui.Race = Make("Race", true).AddComponent<RectTransform>();
		ui.Brake = Make("Brake", true).AddComponent<RectTransform>();
		ui.RccCam = Make("RccCam", true);
		ui.OrbitCam = Make("OrbitCam", false);
		ui.PausePanel = Make("PausePanel", false);
		ui.InstructionPanel = Make("InstructionPanel", false);
		ui.CameraInstructionPanel = Make("CameraInstructionPanel", false);
		ui.LevelFailPanel = Make("LevelFailPanel", false);
		ui.Game_Play_Penal = Make("Game_Play_Penal", true);
		GameObject steering = Make("TiltArrowSteer", true);
		ui.TiltArrowSteer = steering.AddComponent<Button>();
		ui.TiltArrowSteer.image = steering.AddComponent<Image>();
		ui.Tilt = new Sprite { name = "Tilt" };
		ui.Arrow = new Sprite { name = "Arrow" };
		ui.Steer = new Sprite { name = "Steer" };
		ui.TiltArrowSteer.image.sprite = ui.Steer;
		ui.TimeText = Make("TimeText", true).AddComponent<Text>();
		ui.ThunderSound = new AudioClip { name = "ThunderSound" };
		ui.RainSound = new AudioClip { name = "RainSound" };
		ui.SmallAnimalsSound = new AudioClip { name = "SmallAnimalsSound" };

		GameObject truck = Make("Truck", true);
		Make("Snow", false, truck);
		Make("Rain", false, truck);
		// The inner Make runs first, so TruckBody is created under Truck and HeadLights is then
		// created under TruckBody.
		Make("HeadLights", false, Make("TruckBody", true, truck));
		GameObject garage = Make("TruckGarage", true);
		Make("Gate1", true, garage).AddComponent<BoxCollider>();
		Make("Gate2", true, garage).AddComponent<BoxCollider>();
		// NewScene left the skybox null, so the scene starts with the sunny sky until a level
		// changes it.
		RenderSettings.skybox = ui.SunnySky;
	}

	GameObject Make(string name, bool active, GameObject parent = null)
	{
		GameObject made = new GameObject(name);
		made.SetActive(active);
		made.transform.parent = parent?.transform;
		startedActive[made] = active;
		return made;
	}

	GameObject[] Many(string name, int count, bool active = false)
	{
		return Enumerable.Range(0, count).Select(i => Make(name + "[" + i + "]", active)).ToArray();
	}

	/// <summary>The objects now on that started off, then the instantiated clones.</summary>
	public IEnumerable<string> SwitchedOn()
	{
		// Uses activeSelf rather than activeInHierarchy, so an object switched on under an
		// inactive parent still counts. Names come out in creation order: Build's objects first,
		// then later clones.
		return Engine.sceneObjects.Where(g => g.activeSelf && !startedActive.GetValueOrDefault(g)).Select(g => g.name);
	}

	/// <summary>A short block of what the player would see.</summary>
	public string Report()
	{
		RectTransform race = (RectTransform)ui.Race, brake = (RectTransform)ui.Brake;
		Transform garage = GameObject.Find("TruckGarage").transform;
		// Only the first line carries the level and elapsed time, and the repeat-level test
		// compares everything after it.
		return string.Join(Environment.NewLine,
			$"scene GamePlay, Level {PlayerPrefs.GetInt("Level")}, {Engine.realTime} s passed",
			$"TimeText '{ui.TimeText.text}', time scale {Time.timeScale}, volume {AudioListener.volume}",
			$"sky {RenderSettings.skybox?.name}, light {ui.DirLight.intensity}, fog {RenderSettings.fog}, ambient {RenderSettings.ambientIntensity}",
			$"road {ui.RoadMat.GetTexture("_MainTex").name}, terrain {string.Join(" ", ui.trn.terrainData.splatPrototypes.Select(p => p.texture.name))}",
			$"truck at {GameObject.Find("Truck").transform.position}, gate colliders on: {string.Join(" ", new[] { "Gate1", "Gate2" }.Where(n => garage.Find(n).GetComponent<BoxCollider>().enabled))}",
			$"switched on: {string.Join(" ", SwitchedOn())}",
			$"switched off: {string.Join(" ", startedActive.Where(s => s.Value && !s.Key.activeSelf).Select(s => s.Key.name))}",
			$"sounds: {string.Join(", ", Engine.sceneObjects.Select(g => g.GetComponent<AudioSource>()).Where(a => a?.lastPlayed != null).Select(a => a.gameObject.name + " " + a.lastPlayed.name))}",
			$"steering wheel {RCC_Settings.Instance.useSteeringWheelForSteering}, tilt {RCC_Settings.Instance.useAccelerometerForSteering}, button shows {ui.TiltArrowSteer.image.sprite.name}",
			$"Race anchors {race.anchorMin} {race.anchorMax} pivot {race.pivot} at {race.anchoredPosition}",
			$"Brake anchors {brake.anchorMin} {brake.anchorMax} pivot {brake.pivot} at {brake.anchoredPosition}",
			$"banners up: {string.Join(" ", AdsScript.BannersUp)}; ads shown: {string.Join(" ", AdsScript.AdsShown)}; opened: {Application.openedURL}",
			$"IsSplashShow {PlayUI.IsSplashShow}, IsNextLevelButtonClicked {PlayUI.IsNextLevelButtonClicked}");
	}
}
