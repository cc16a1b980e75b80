/*
 * Runs one gameplay scene of a truck-hauling level. On load it reads the stored "Level" number
 * from PlayerPrefs and switches on the matching farms, cages and animal groups. It then loads that
 * level's prefabs from Resources, moves the truck to a start point and applies a weather look. A
 * countdown coroutine lowers the shared time field once per second; at zero it freezes play and
 * shows the fail panel with ads. UI button handlers pause, resume, restart, leave the scene,
 * switch cameras and cycle the steering mode, pairing panel changes with AdsScript banner calls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
public class PlayUI : MonoBehaviour 
{
	
	/// <summary>
	/// Awake picks entries from these inspector arrays by fixed index: farms, cages, big animals,
	/// lion/wolf/bear and horse/zebra/cow up to index 3, small animals up to 1, and start positions
	/// up to 4. Each array must have at least that many entries for the levels that use it.
	/// </summary>
	public GameObject[] AnimalFarms;
	public GameObject[] AnimalCages;
	public GameObject[] SmallAnimals;
	public GameObject[] HorseZebraCow;
	public GameObject[] LionWolfBear;
	public GameObject[] BigAnimals;
	public GameObject[] TruckStartingPositions;
	public Material SnowSky;
	public Material NightSky;
	public Material SunnySky;
	public Material RainSky;
	public Material RoadMat;
	public Terrain trn;
	/// <summary>
	/// Each entry becomes one terrain splat layer in SetSnowEnvironment, in the same order.
	/// </summary>
	public Texture2D[] SnowTex;
	public Light DirLight;
	public Texture SnowRoad;
	public Texture RainRoad;

	public Transform Race;
	public Transform Brake;
	public GameObject OrbitCam;
	public GameObject RccCam;
	public  GameObject PausePanel;
	public  GameObject InstructionPanel;
	public  GameObject CameraInstructionPanel;
	public  GameObject LevelFailPanel;
	public GameObject Game_Play_Penal;
	public Button TiltArrowSteer;
	public Sprite Tilt;
	public Sprite Arrow;
	public Sprite Steer;
	/// <summary>
	/// Static, so it keeps its value across scene loads; in this class it is only ever set to true,
	/// in OnHomeBtnClick.
	/// </summary>
	public  static bool IsSplashShow=false ;
	/// <summary>
	/// Tracks which camera ChangeCam last turned on; false means RccCam is active.
	/// </summary>
	private bool IsOrbitCamOn;
	
	/// <summary>
	/// Seconds left in the level. Awake sets it per level, TimeLeft lowers it, and it shows in
	/// TimeText only after the first tick.
	/// </summary>
	int time;
	public Text TimeText;
	int CurrentLevel;
	public AudioClip ThunderSound;
	public AudioClip RainSound;
	public AudioClip SmallAnimalsSound;
	/// <summary>
	/// Static flag set just before loading the main menu, so that scene can tell how it was
	/// reached.
	/// </summary>
	public static bool IsNextLevelButtonClicked;
	void Awake ()
	{
		// Time.timeScale survives scene loads, and pause and fail leave it at 0.0001, so it must
		// be reset here or a restarted level would run almost frozen.
		Time.timeScale = 1f;
		AdsScript.ShowSmartBanner();
		// Both steering flags start false on every load, which is the on-screen arrow state that
		// ChangeControls' first branch expects.
		RCC_Settings.Instance.useAccelerometerForSteering = false;
		RCC_Settings.Instance.useSteeringWheelForSteering = false;
		AudioListener.volume = 1f ; 

		// Levels that share a branch (2/12, 4/14, 6/16, 7/17, 8/18, 9/19) get identical setups. A
		// stored number with no branch gets no setup, leaves time at 0 and starts no timer.
		if (PlayerPrefs.GetInt ("Level") == 1) 
		{
			AnimalFarms[0].SetActive(true);
			AnimalFarms[1].SetActive(true);
			HorseZebraCow[0].SetActive(true);
			Instantiate(Resources.Load("IdleHorseZebraCowFarm1"));
			Instantiate(Resources.Load("IdleHorseZebraCowFarm2"));
			Instantiate(Resources.Load("Level1Things"));

			// Level 1 keeps the truck where it is and disables Gate2's collider; the levels that
			// move the truck to start position 0 disable Gate1 instead.
			GameObject.Find("TruckGarage").transform.Find("Gate2").GetComponent<BoxCollider>().enabled=false;
			// Level 1 is the only branch that shows the instructions and does not start TimeLeft;
			// the countdown begins when OnPlayClick closes the panel.
			InstructionPanel.SetActive(true);
			time = 180;
		}
		else if (PlayerPrefs.GetInt ("Level") == 2 || PlayerPrefs.GetInt ("Level") == 12) 
		{
			AnimalFarms[0].SetActive(true);
			AnimalFarms[3].SetActive(true);
			SmallAnimals[0].SetActive(true);
			Instantiate(Resources.Load("IdleSmallAnimalsFarm1"));
			Instantiate(Resources.Load("IdleSmallAnimalsFarm4"));
			Instantiate(Resources.Load("Level2Things"));

			GameObject.Find("TruckGarage").transform.Find("Gate2").GetComponent<BoxCollider>().enabled=false;
			// Swaps the farm's audio clip before Play, so these farms sound the small-animal clip
			// instead of whatever the AudioSource held.
			AnimalFarms[0].GetComponent<AudioSource>().clip=SmallAnimalsSound;
			AnimalFarms[0].GetComponent<AudioSource>().Play();
			AnimalFarms[3].GetComponent<AudioSource>().clip=SmallAnimalsSound;
			AnimalFarms[3].GetComponent<AudioSource>().Play();
			SetRainEnvironment();
			time = 150;
			StartCoroutine("TimeLeft");
		}
		else if (PlayerPrefs.GetInt ("Level") == 3) 
		{
			// Looks the truck up by name on each call, so an active object named "Truck" must
			// exist when Awake runs.
			GameObject.Find("Truck").GetComponent<Transform>().position=TruckStartingPositions[0].transform.position;
			GameObject.Find("Truck").GetComponent<Transform>().rotation=TruckStartingPositions[0].transform.rotation;
			GameObject.Find("TruckGarage").transform.Find("Gate1").GetComponent<BoxCollider>().enabled=false;
			AnimalCages[3].SetActive(true);
			AnimalCages[2].SetActive(true);
			LionWolfBear[3].SetActive(true);
			Instantiate(Resources.Load("Level3Things"));
			SetSnowEnvironment();
			time = 160;
			StartCoroutine("TimeLeft");
		}
		else if (PlayerPrefs.GetInt ("Level") == 4 || PlayerPrefs.GetInt ("Level") == 14) 
		{
			GameObject.Find("Truck").GetComponent<Transform>().position=TruckStartingPositions[1].transform.position;
			GameObject.Find("Truck").GetComponent<Transform>().rotation=TruckStartingPositions[1].transform.rotation;
			AnimalFarms[1].SetActive(true);
			AnimalFarms[2].SetActive(true);
			SmallAnimals[1].SetActive(true);
			Instantiate(Resources.Load("IdleSmallAnimalsFarm2"));
			Instantiate(Resources.Load("IdleSmallAnimalsFarm3"));
			Instantiate(Resources.Load("Level4Things"));
			AnimalFarms[1].GetComponent<AudioSource>().clip=SmallAnimalsSound;
			AnimalFarms[1].GetComponent<AudioSource>().Play();
			AnimalFarms[2].GetComponent<AudioSource>().clip=SmallAnimalsSound;
			AnimalFarms[2].GetComponent<AudioSource>().Play();
			// Levels 4/14 and 9/19 use the fog look instead of rain or snow.
			SetFog();
			time = 200;
			StartCoroutine("TimeLeft");
		}
		else if (PlayerPrefs.GetInt ("Level") == 5) 
		{
			AnimalFarms[0].SetActive(true);
			AnimalFarms[1].SetActive(true);
			HorseZebraCow[0].SetActive(true);
			Instantiate(Resources.Load("IdleHorseZebraCowFarm1"));
			Instantiate(Resources.Load("IdleHorseZebraCowFarm2"));
			// Level 5 repeats level 1's farms and Level1Things, but adds night lighting and starts
			// the timer at once.
			Instantiate(Resources.Load("Level1Things"));
			GameObject.Find("TruckGarage").transform.Find("Gate2").GetComponent<BoxCollider>().enabled=false;
			SetNightEnvironment();
			time = 150;
			StartCoroutine("TimeLeft");
		}
		else if (PlayerPrefs.GetInt ("Level") == 6 || PlayerPrefs.GetInt ("Level") == 16) 
		{
			
			GameObject.Find("Truck").GetComponent<Transform>().position=TruckStartingPositions[2].transform.position;
			GameObject.Find("Truck").GetComponent<Transform>().rotation=TruckStartingPositions[2].transform.rotation;
			AnimalFarms[3].SetActive(true);
			AnimalFarms[1].SetActive(true);
			BigAnimals[3].SetActive(true);
			Instantiate(Resources.Load("IdleBigAnimalsFarm4"));
			Instantiate(Resources.Load("IdleBigAnimalsFarm2"));
			// The Resources prefab numbers do not follow the level numbers: levels 6/16 load
			// "Level5Things", and later branches are offset the same way.
			Instantiate(Resources.Load("Level5Things"));
			time = 220;
			StartCoroutine("TimeLeft");
		}
		
		else if (PlayerPrefs.GetInt ("Level") == 7||PlayerPrefs.GetInt ("Level") == 17 ) 
		{
			
			GameObject.Find("Truck").GetComponent<Transform>().position=TruckStartingPositions[3].transform.position;
			GameObject.Find("Truck").GetComponent<Transform>().rotation=TruckStartingPositions[3].transform.rotation;
			AnimalFarms[2].SetActive(true);
			AnimalFarms[0].SetActive(true);
			HorseZebraCow[2].SetActive(true);
			Instantiate(Resources.Load("IdleHorseZebraCowFarm1"));
			Instantiate(Resources.Load("IdleHorseZebraCowFarm3"));
			Instantiate(Resources.Load("Level6Things"));
			SetRainEnvironment();
			time = 200;
			StartCoroutine("TimeLeft");
		}
		
		else if (PlayerPrefs.GetInt ("Level") == 8||PlayerPrefs.GetInt ("Level") == 18 ) 
		{
			
			GameObject.Find("Truck").GetComponent<Transform>().position=TruckStartingPositions[0].transform.position;
			GameObject.Find("Truck").GetComponent<Transform>().rotation=TruckStartingPositions[0].transform.rotation;

			GameObject.Find("TruckGarage").transform.Find("Gate1").GetComponent<BoxCollider>().enabled=false;
			AnimalCages[1].SetActive(true);
			AnimalCages[2].SetActive(true);
			LionWolfBear[1].SetActive(true);
			LionWolfBear[2].SetActive(true);
			Instantiate(Resources.Load("Level7Things"));
			SetSnowEnvironment();
			time = 240;
			StartCoroutine("TimeLeft");
		}
		
		else if (PlayerPrefs.GetInt ("Level") == 9 || PlayerPrefs.GetInt ("Level") == 19 ) 
		{
			GameObject.Find("Truck").GetComponent<Transform>().position=TruckStartingPositions[4].transform.position;
			GameObject.Find("Truck").GetComponent<Transform>().rotation=TruckStartingPositions[4].transform.rotation;
			AnimalFarms[1].SetActive(true);
			AnimalFarms[0].SetActive(true);
			BigAnimals[1].SetActive(true);
			Instantiate(Resources.Load("IdleBigAnimalsFarm2"));
			Instantiate(Resources.Load("IdleBigAnimalsFarm1"));
			Instantiate(Resources.Load("Level8Things"));
			SetFog();
			time = 200;
			StartCoroutine("TimeLeft");
		}
		
		else if (PlayerPrefs.GetInt ("Level") == 10) 
		{
			GameObject.Find("Truck").GetComponent<Transform>().position=TruckStartingPositions[1].transform.position;
			GameObject.Find("Truck").GetComponent<Transform>().rotation=TruckStartingPositions[1].transform.rotation;
			AnimalFarms[1].SetActive(true);
			AnimalFarms[2].SetActive(true);
			SmallAnimals[1].SetActive(true);
			Instantiate(Resources.Load("IdleSmallAnimalsFarm2"));
			Instantiate(Resources.Load("IdleSmallAnimalsFarm3"));
			// Level 10 uses the same layout as level 4 but with night lighting and 150 seconds.
			Instantiate(Resources.Load("Level4Things"));
			AnimalFarms[1].GetComponent<AudioSource>().clip=SmallAnimalsSound;
			AnimalFarms[1].GetComponent<AudioSource>().Play();
			AnimalFarms[2].GetComponent<AudioSource>().clip=SmallAnimalsSound;
			AnimalFarms[2].GetComponent<AudioSource>().Play();
			SetNightEnvironment();
			time = 150;
			StartCoroutine("TimeLeft");
		}
		else if (PlayerPrefs.GetInt ("Level") == 11) 
		{
			GameObject.Find("Truck").GetComponent<Transform>().position=TruckStartingPositions[2].transform.position;
			GameObject.Find("Truck").GetComponent<Transform>().rotation=TruckStartingPositions[2].transform.rotation;
			AnimalCages[3].SetActive(true);
			AnimalCages[1].SetActive(true);
			LionWolfBear[3].SetActive(true);
			Instantiate(Resources.Load("Level9Things"));
			time = 180;
			StartCoroutine("TimeLeft");
		}
		else if (PlayerPrefs.GetInt ("Level") == 13) 
		{
			GameObject.Find("Truck").GetComponent<Transform>().position=TruckStartingPositions[0].transform.position;
			GameObject.Find("Truck").GetComponent<Transform>().rotation=TruckStartingPositions[0].transform.rotation;
			GameObject.Find("TruckGarage").transform.Find("Gate1").GetComponent<BoxCollider>().enabled=false;
			AnimalFarms[3].SetActive(true);
			AnimalFarms[2].SetActive(true);
			BigAnimals[3].SetActive(true);
			Instantiate(Resources.Load("IdleBigAnimalsFarm3"));
			Instantiate(Resources.Load("IdleBigAnimalsFarm4"));
			// Level 13 reuses Level3Things with big-animal farms rather than cages.
			Instantiate(Resources.Load("Level3Things"));
			SetSnowEnvironment();
			time = 150;
			StartCoroutine("TimeLeft");
		}
		else if (PlayerPrefs.GetInt ("Level") == 15) 
		{
			GameObject.Find("Truck").GetComponent<Transform>().position=TruckStartingPositions[1].transform.position;
			GameObject.Find("Truck").GetComponent<Transform>().rotation=TruckStartingPositions[1].transform.rotation;
			AnimalFarms[1].SetActive(true);
			AnimalFarms[2].SetActive(true);
			HorseZebraCow[1].SetActive(true);
			Instantiate(Resources.Load("IdleHorseZebraCowFarm2"));
			Instantiate(Resources.Load("IdleHorseZebraCowFarm3"));
			Instantiate(Resources.Load("Level10Things"));
			SetNightEnvironment();
			time = 180;
			StartCoroutine("TimeLeft");
		}
		else if (PlayerPrefs.GetInt ("Level") == 20) 
		{
			GameObject.Find("Truck").GetComponent<Transform>().position=TruckStartingPositions[2].transform.position;
			GameObject.Find("Truck").GetComponent<Transform>().rotation=TruckStartingPositions[2].transform.rotation;
			AnimalFarms[0].SetActive(true);
			AnimalFarms[3].SetActive(true);
			HorseZebraCow[3].SetActive(true);
			Instantiate(Resources.Load("IdleHorseZebraCowFarm4"));
			Instantiate(Resources.Load("IdleHorseZebraCowFarm1"));
			Instantiate(Resources.Load("Level11Things"));
			SetNightEnvironment();
			time = 180;
			StartCoroutine("TimeLeft");
		}
	}
	/// <summary>
	/// Gives the scene a snowy look: it retextures the terrain and road, turns on the truck's Snow
	/// child, sets the snow skybox and dims the light to 0.5.
	/// </summary>
	void  SetSnowEnvironment(){
		// Builds a new splat array with one layer per SnowTex entry. Assigning it replaces the
		// terrain's whole layer set, so the painted splat maps now index these textures by
		// position.
		SplatPrototype[] splatPt = new SplatPrototype[SnowTex.Length];
		
		for (int i = 0; i < SnowTex.Length; i++)
		{
			splatPt[i] = new SplatPrototype();
			splatPt[i].texture = SnowTex[i];
		}
		trn.terrainData.splatPrototypes = splatPt;
		// Sets the road material's main texture through "_MainTex", so every renderer sharing
		// RoadMat shows the new road.
		RoadMat.SetTexture("_MainTex",SnowRoad);

		GameObject.Find("Truck").transform.Find("Snow").gameObject.SetActive(true);
		RenderSettings.skybox = SnowSky;
		DirLight.intensity=0.5f;
	}
	/// <summary>
	/// Unlike fog, rain also turns on the truck's Rain child and starts the looping thunder
	/// coroutine.
	/// </summary>
	void  SetRainEnvironment(){
		RoadMat.SetTexture("_MainTex",RainRoad);
		GameObject.Find("Truck").transform.Find("Rain").gameObject.SetActive(true);
		RenderSettings.skybox =RainSky;
		DirLight.intensity=0.3f;
		StartCoroutine("ThunderLight");
	}
	/// <summary>
	/// Uses the rain skybox and light level but changes neither the road texture nor the truck. The
	/// fog flag is taken from this component's own enabled property.
	/// </summary>
	void  SetFog(){
		RenderSettings.skybox =RainSky;
		DirLight.intensity=0.3f;
		RenderSettings.fog = enabled;
	}
	/// <summary>
	/// The headlights must sit directly under an active object named "TruckBody" for this Find
	/// chain to work.
	/// </summary>
	void  SetNightEnvironment(){
		GameObject.Find("TruckBody").transform.Find("HeadLights").gameObject.SetActive(true);
		RenderSettings.skybox =NightSky;
		DirLight.intensity=0.2f;
		RenderSettings.ambientIntensity=0.8f;
	}
	/// <summary>
	/// Loops for the life of the scene. Each cycle plays thunder, waits 3 s, then flashes the light
	/// through 1.2, 1, 0.5 and 1.5 at 0.3 s steps. It settles at 0.3, plays rain, then waits 15 s,
	/// so a cycle takes 3 + 4×0.3 + 15 = 19.2 scaled seconds.
	/// </summary>
	IEnumerator ThunderLight( ) 
	{
		while(true){

			DirLight.GetComponent<AudioSource>().PlayOneShot(ThunderSound);
			yield return new WaitForSeconds(3f);
			DirLight.intensity=1.2f;
			yield return new WaitForSeconds(.3f);
			DirLight.intensity=1f;
			yield return new WaitForSeconds(.3f);
			DirLight.intensity=.5f;
			yield return new WaitForSeconds(.3f);
			DirLight.intensity=1.5f;
			yield return new WaitForSeconds(.3f);
			DirLight.intensity=.3f;
			DirLight.GetComponent<AudioSource>().PlayOneShot(RainSound);
			yield return new WaitForSeconds(15f);
		}
	}
	/// <summary>
	/// Started by name, so StopCoroutine("TimeLeft") can halt it. It is not stopped when the level
	/// fails.
	/// </summary>
	IEnumerator TimeLeft( ) 
	{
		while(true)
		{
			
			// WaitForSeconds counts scaled time, so at the 0.0001 pause scale a tick takes about
			// 10000 real seconds and the countdown in effect stops.
			yield return new WaitForSeconds(1);
			time=time-1;
			TimeText.text=time.ToString();
			// The fail steps run only on the tick where time becomes exactly 0. For example, 150
			// reaches 0 after 150 ticks and shows the fail panel once.
			if(time==0)
			{
				// A tiny non-zero scale freezes play while scaled coroutines still exist; OnResume
				// and the next Awake put it back to 1.
				Time.timeScale=0.0001f;
				AudioListener.volume = 0 ; 
			Game_Play_Penal.SetActive(false);
			LevelFailPanel.SetActive(true);
			AdsScript.ShowAdOnLevelFail();
			AdsScript.ShowBottomRightBanner();
			}
		}
	}
	public void OnHomeBtnClick()
	{
		// Static, so the value is still there after the load below.
		IsSplashShow=true;
		AdsScript.RemoveSmartBanner();
		AdsScript.ShowCenterBanner();
		AdsScript.RemoveBottomRightBanner();
		Application.LoadLevel("Loading");
	
	}

	/// <summary>
	/// Only level 1 leaves the timer unstarted. Awake already starts it on every other level, so
	/// this handler is meant for the level-1 instruction panel.
	/// </summary>
	public void OnPlayClick()
	{
		InstructionPanel.SetActive (false);
		StartCoroutine("TimeLeft");
	}
	/// <summary>
	/// Hides gameplay UI, shows ads, then mutes audio and slows time to 0.0001. OnResume reverses
	/// each of these settings.
	/// </summary>
	public void OnPause()
	{
		Game_Play_Penal.SetActive (false);
		PausePanel.SetActive (true);
		AdsScript.ShowAdOnLevelCompleteOrPause ();
		AdsScript.ShowBottomRightBanner ();
		AudioListener.volume = 0 ; 
		Time.timeScale = 0.0001f;
	}

	/// <summary>
	/// Toggles between the two cameras. Each switch to the orbit camera also shows the camera
	/// instructions for 5 seconds.
	/// </summary>
	public void ChangeCam()
	{
		if (IsOrbitCamOn == false) 
		{
			RccCam.SetActive(false);
			OrbitCam.SetActive(true);
			StartCoroutine("CamInstruction");
			IsOrbitCamOn =true;
		}
		else
		{
			RccCam.SetActive(true);
			OrbitCam.SetActive(false);
			IsOrbitCamOn =false;
		}
	}
	/// <summary>
	/// Restores the volume and time scale that OnPause lowered and removes the banner it showed.
	/// </summary>
	public void OnResume()
	{
		Game_Play_Penal.SetActive (true);
		AdsScript.RemoveBottomRightBanner ();
		PausePanel.SetActive (false);
	AudioListener.volume = 1 ; 
		Time.timeScale = 1f;
	}
	public void OnRestart()
	{
		AdsScript.RemoveBottomRightBanner ();
		// Reloads the same scene; Awake runs again with the unchanged stored level.
		Application.LoadLevel("GamePlay");
	}
	public void OnLevelCompleteReplay()
	{
		AdsScript.RemoveBottomRightBanner ();
		// Subtracts one from the stored level before reloading, so a stored 5 rebuilds level 4.
		// This replays the just-finished level only if the stored value was already advanced past
		// it.
		CurrentLevel = PlayerPrefs.GetInt ("Level")-1;
		PlayerPrefs.SetInt("Level",CurrentLevel );
		Application.LoadLevel("GamePlay");
	}
	public void OnNextLevelClick()
	{
		IsNextLevelButtonClicked=true;
		AdsScript.RemoveBottomRightBanner();
		Application.LoadLevel("MainMenu");
	}

	/// <summary>
	/// Uses scaled time like the other coroutines, so a pause during these 5 seconds keeps the
	/// panel up.
	/// </summary>
	IEnumerator CamInstruction()
	{
		CameraInstructionPanel.SetActive (true);
		yield return new WaitForSeconds (5f);
		CameraInstructionPanel.SetActive (false);
	}
	/// <summary>
	/// Cycles steering mode in the order arrows, steering wheel, accelerometer, arrows. Each step
	/// moves the Race and Brake buttons and changes the toggle button's sprite. A state with both
	/// flags true matches no branch and changes nothing.
	/// </summary>
	public void ChangeControls()
	{

		if (RCC_Settings.Instance.useSteeringWheelForSteering == false && RCC_Settings.Instance.useAccelerometerForSteering == false) 
		{
			RCC_Settings.Instance.useSteeringWheelForSteering = true;
			RCC_Settings.Instance.useAccelerometerForSteering = false;

			// Wheel mode anchors both pedals to the bottom-right corner, with Race 216 units above
			// Brake.
			Race.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
			Race.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
			Race.GetComponent<RectTransform>().pivot = new Vector2(1, 0);
			Race.GetComponent<RectTransform>().anchoredPosition=new Vector2(-26f,216f);
			
			Brake.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
			Brake.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
			Brake.GetComponent<RectTransform>().pivot = new Vector2(1, 0);
			Brake.GetComponent<RectTransform>().anchoredPosition=new Vector2(-26,0f);
			TiltArrowSteer.image.sprite=Tilt;
		}
		else if (RCC_Settings.Instance.useSteeringWheelForSteering == true && RCC_Settings.Instance.useAccelerometerForSteering == false)
		{
			Debug.Log("TIltOn");
			RCC_Settings.Instance.useAccelerometerForSteering = true;
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
			
			// Tilt mode needs no steering control on screen, so Race stays bottom-right and Brake
			// moves to the bottom-left corner.
			Race.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
			Race.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
			Race.GetComponent<RectTransform>().pivot = new Vector2(1, 0);
			Race.GetComponent<RectTransform>().anchoredPosition=new Vector2(-16f,25f);
			
			Brake.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
			Brake.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
			Brake.GetComponent<RectTransform>().pivot = new Vector2(0, 0);
			Brake.GetComponent<RectTransform>().anchoredPosition=new Vector2(20,25f);
			TiltArrowSteer.image.sprite=Arrow;
		}
		else if (RCC_Settings.Instance.useSteeringWheelForSteering == false && RCC_Settings.Instance.useAccelerometerForSteering == true)
		{
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
			RCC_Settings.Instance.useAccelerometerForSteering = false;

			// Back to arrows: the pedal layout is the same as wheel mode; only the flags and
			// sprite differ.
			Race.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
			Race.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
			Race.GetComponent<RectTransform>().pivot = new Vector2(1, 0);
			Race.GetComponent<RectTransform>().anchoredPosition=new Vector2(-26f,216f);
			
			Brake.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
			Brake.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
			Brake.GetComponent<RectTransform>().pivot = new Vector2(1, 0);
			Brake.GetComponent<RectTransform>().anchoredPosition=new Vector2(-26,0f);
			TiltArrowSteer.image.sprite=Steer;
			
		}
	}
	public void OnRateUsClick()
	{
		// Application.OpenURL hands the address to the system, which opens it outside the game.
		Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
	}
}
