/*
 * Runs a single-scene racing game from one MonoBehaviour: it loads saved progress, localizes the
 * UI, and switches between garage, shop, customization, level select and race screens by index
 * into panel. ShowPanel decides which exclusive page is visible, while changeCarStatus and
 * changeCameraStatus keep the car renderers and camera in step with that page. During a race,
 * Update advances a bank of eleven timers (timerG), and each timer's expiry in timerGEnd chains
 * the next phase: countdown, race clock, finish delay and score pop-ups. countInGameScore turns
 * drift and edge time into points, and countFinishScore converts them to a best score and coins.
 * Coins, unlocks, colors and settings are written through SaveFile after almost every change and
 * read back by LoadFile at the start of Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using GoogleMobileAds.Api;

public class Main : MonoBehaviour
{
	/// <summary>
	/// Shared rewarded-video instance from the ads library; Start wires its events once, and every
	/// later request, IsLoaded check and Show goes through this one reference.
	/// </summary>
	private RewardBasedVideoAd rewardBasedVideo;

	public Text textButtonIAP0; 
	public Text textButtonIAP1;
	public Text textButtonIAP2;
	public Text textStoreVideo;

	/// <summary>
	/// Player balance. getMoney caps it at 99,999,999, getProduct subtracts prices, and LoadFile
	/// replaces this value with the saved one whenever a save file exists.
	/// </summary>
	public int totalCoins = 100000; 
	/// <summary>
	/// Index of the selected car, used into carPrice, carUnlocked, carMesh, carInMenuPos, both
	/// wheel position arrays and both color arrays, so those arrays must be the same length;
	/// changeCar wraps it by carPrice.Length.
	/// </summary>
	private int car; 
	public int[] carPrice;
	public bool[] carUnlocked;
	/// <summary>
	/// Index of the selected track into every level array. gameStart, ShowPanel and bonusTranslate
	/// treat 0-3 as lap races and 4-7 as the same scenery with the spawn turned 180 degrees, so
	/// level n and n+4 share fog, road color and palette.
	/// </summary>
	public int level;
	public int[] levelPrice;
	public bool[] levelUnlocked;
	public int[] levelLength;
	public int[] levelLaps;
	/// <summary>
	/// 0 means a lap race with lap counter and start mark; any other value is the time trial, where
	/// bonus pickups, bonusTime and the last-five-seconds countdown apply.
	/// </summary>
	public int[] levelMode;
	/// <summary>
	/// Highest floored total score per level; countFinishScore raises it and saves, and the level
	/// pages show it.
	/// </summary>
	public int[] levelBestScore;

	public Mesh[] levelMiniatureMesh;
	public Texture imageLevel0;
	public Texture imageLevel1;
	public Texture imageLevel2;
	public Texture imageLevel3;
	public Sprite miniMap0;
	public Sprite miniMap1;
	public Sprite miniMap2;
	public Sprite miniMap3;
	public Sprite miniMap4;
	public Sprite miniMap5;
	public Sprite miniMap6;
	public Sprite miniMap7;
	public Material materialFog;
	public Material materialRoad;
	public Material materialRoad2;
	public Material materialRadial;
	public Text textLevelLength1;
	public Text textLevelLength2;
	public Text textLevelLaps1;
	public Text textLevelLaps2;
	public Text textLevelBestScore; 

	/// <summary>
	/// Net number of checkpoint gates passed in driving order. Three gates make one lap, so
	/// curCheckPoint / 3 is completed laps; passing a gate in reverse order subtracts one.
	/// </summary>
	private int curCheckPoint;
	/// <summary>
	/// Which gate (0, 1 or 2) was touched last; checkPoint compares it with the new gate to decide
	/// whether the car moved forward or backward.
	/// </summary>
	private int prevCheckPoint;

	public Mesh[] carMesh;
	/// <summary>
	/// Per-car showroom placement of the body and of the right-side wheels; ShowPanel derives the
	/// left wheels by negating X of the right-side entries.
	/// </summary>
	public Vector3[] carInMenuPos;
	public Vector3[] WheelFRInMenuPos;
	public Vector3[] WheelBRInMenuPos;
	/// <summary>
	/// Per-car index of the chosen color button under panelCustomizeButtons; 0 means the default
	/// grey instead of the button's own color.
	/// </summary>
	public int[] carBodyColor; 
	public int[] carWheelColor; 

	/// <summary>
	/// Screens by index: 0-7 are exclusive pages switched by ShowPanel (5 is the race HUD, 6 pause,
	/// 7 finish), 8-11 are overlays toggled by ShowTempPanel (10 confirms a purchase, 11 opens when
	/// coins are short, 9 holds the music, sound and graphics texts), and 12 is shown on every page
	/// but the race.
	/// </summary>
	public GameObject[] panel; 
	/// <summary>
	/// Car root used both as the rotating showroom model and as the race physics body; its
	/// Rigidbody is kinematic outside a running race.
	/// </summary>
	public GameObject carInMenu;
	public GameObject WheelFRInMenu;
	public GameObject WheelFLInMenu; 
	public GameObject WheelBRInMenu;
	public GameObject WheelBLInMenu;
	public GameObject BodyInMenu; 
	public GameObject WheelFR; 
	public GameObject WheelFL; 
	public GameObject WheelBR; 
	public GameObject WheelBL; 
	public GameObject Wheel_FR; 
	public GameObject Wheel_FL; 
	public GameObject Wheel_BR; 
	public GameObject Wheel_BL;
	/// <summary>
	/// Reflected copy of the showroom car; it is active only on garage and customize pages and only
	/// while graphicsOn is true.
	/// </summary>
	public GameObject mirrorInMenu;
	public GameObject mirrorBody; 
	public GameObject mirrorWheelFR; 
	public GameObject mirrorWheelFL;
	public GameObject mirrorWheelBR; 
	public GameObject mirrorWheelBL;
	public GameObject levelMiniature;
	public GameObject Level_root;
	public Mesh[] levelRoad;
	public Mesh[] levelFence;
	public Mesh[] levelEdge;
	public Mesh[] levelEnv;
	public Mesh[] levelLines;
	public GameObject road;
	public GameObject fence;
	public GameObject edge;
	public GameObject env;
	public GameObject mark;
	public GameObject lines;
	public GameObject spawn;
	public GameObject checkPoints;
	public GameObject panelCarInput;
	public GameObject secondCamera;

	public Text textTotalCoins; 
	public Text textCoinsFinish;
	public Text textCarPrice;
	public Text textLevelPrice; 
	public Text textConfirmProduct;
	public Text textConfirmPrice;
	public Text textMusic;
	public Text textSound;
	public Text textGraphics;
	public Text textInGameLap0; 
	public Text textInGameLap; 
	public Text textInGameCountdown;
	public Text textInGameCountdownTime;
	public Button buttonCustomizeBody; 
	public Button buttonCustomizeWheel; 
	public Sprite imageButtonBlack;
	public Sprite imageButtonWhite;
	public Image imageCoin0;
	public Image imageCoin1;
	public Image imageCustomizeButtons;
	public GameObject panelCustomizeButtons;
	public Text textStoreButton0;

	/// <summary>
	/// Either "car" or "level": buyCar and buyLevel set it, getProduct spends coins on it, and
	/// ShowTempPanel redraws the matching page when the confirm overlay closes.
	/// </summary>
	private string waitProduct;
	/// <summary>
	/// Either "body" or "wheel"; picks which block of carTexture CustomizeNewColor paints and which
	/// per-car color array it records into.
	/// </summary>
	private string customizePart;
	private bool graphicsOn;
	/// <summary>
	/// Palette texture shared by the car meshes; SetCarTextureColor fills 8x8 blocks, with block
	/// (0,24)-(8,32) holding the body color and (16,16)-(24,24) the wheel color.
	/// </summary>
	public Texture2D carTexture; 
	public Texture2D roadTexture; 
	/// <summary>
	/// Coin icon pulse state: 0 waits out coinScalePause, 1 grows the icons, 2 shrinks them back to
	/// scale 1.
	/// </summary>
	private int coinScaleStage;
	/// <summary>
	/// Animated total-coins readout: Temp is the number currently shown, End the target, Val the
	/// whole change used as units per second, and Plus the counting direction.
	/// </summary>
	private bool counterCoinsActive;
	private int counterCoinsTemp;
	private int counterCoinsEnd;
	private bool counterCoinsPlus;
	private int counterCoinsVal;
	/// <summary>
	/// Same animation for the coins-earned label on the finish page; getMoney2 always starts it
	/// from zero and it only counts up.
	/// </summary>
	private bool counterCoins2Active;
	private int counterCoins2Temp;
	private int counterCoins2End;
	private int counterCoins2Val;

	/// <summary>
	/// Sources on this object: 0 plays music, 1 button clicks, 2 the coin sound on purchases and
	/// rewards, 3 the start countdown sound.
	/// </summary>
	public AudioSource[] audios;
	private AudioSource[] carAudios;
	public AudioClip audioBackground0;
	public AudioClip audioBackground1;

	/// <summary>
	/// One of "menu", "game", "pause" or "hidden", assigned through changeCarStatus, which shows or
	/// hides the car renderers; Update spins the car only while it is "menu".
	/// </summary>
	public string carStatus; 
	/// <summary>
	/// Rigidbody velocities captured by gamePause and written back by gameContinue, so the car
	/// resumes with the motion it had when paused.
	/// </summary>
	private Vector3 saveVelocity;
	private Vector3 saveAngularVelocity;
	private CarController carController;
	private CarUIController carUIController;
	private MultiTouchUI multiTouchUI;
	private TrialRot trialRot;
	public GameObject pauseButton;

	/// <summary>
	/// Banked drift and edge points for the current race; the matching Temp fields hold the streak
	/// still in progress and are added to these only when the drift or edge contact ends.
	/// </summary>
	private float driftScoreInGame;
	private float edgeScoreInGame;
	private float driftScoreInGameTemp; 
	private float edgeScoreInGameTemp; 
	/// <summary>
	/// True while a drift streak runs; it rides on timer 3, whose end sets it back to false.
	/// </summary>
	public bool isDrift; 
	/// <summary>
	/// Edge points accrue only while both this and isDrift are true; gameStart clears it at the
	/// start of each race.
	/// </summary>
	public bool insideEdge;
	public Text textDriftScoreInGame;
	public Text textEdgeScoreInGame;
	public Text textPlusDriftScore;
	public Text textPlusEdgeScore;
	public Text textPlusDriftMultiplier;
	public Text textPointsDriftClear;
	public Text textPointsEdgeClear;
	public Text textPlusTimeTrial;
	public Text textTimeScoreFinish;
	public Text textDriftScoreFinish;
	public Text textEdgeScoreFinish;
	public Text textTotalScoreFinish;
	public Text textNewBestScoreFinish;
	public GameObject objColor0;
	public GameObject objColor1;
	public GameObject objColor2;
	public GameObject objColor3;
	public GameObject objColor4;
	public GameObject objColor5;
	public GameObject objColor6;
	public GameObject objTimeTrial0;
	public GameObject objTimeTrial1;
	public GameObject dot; 
	public GameObject dotBonus; 
	public GameObject miniMap; 
	public GameObject shadowObject; 
	public GameObject btnAdOnFinish;

	/// <summary>
	/// Seconds earned in a time trial; the HUD countdown uses 30 plus this value as the time limit,
	/// and countFinishScore pays 100 points per second of it.
	/// </summary>
	public float bonusTime; 
	public GameObject bonusTimeTrial; 
	/// <summary>
	/// Which time-trial pickup comes next; bonusTranslate places pickups i and i+5 on the same spot
	/// and hides the pickup once this reaches 10.
	/// </summary>
	public int bonusIndex;

	private bool musicOn = true;
	public bool soundOn = true;
	public string buttonRateUsURL = "com.example.game";

	/// <summary>
	/// Row of localiz used for every label; changeLanguage cycles it through the rows.
	/// </summary>
	public int curLanguage; 
					
	/// <summary>
	/// Seconds left before the next coin pulse; CoinScale refills it to 5 when a pulse begins.
	/// </summary>
	private float coinScalePause = 5f; 
	private float coinScale = 1f;

	/// <summary>
	/// Eleven stopwatch slots. Update adds deltaTime to each running slot and calls timerGEnd when
	/// it reaches its target. Slot 0 is the start countdown, 1 the race clock, 2 the finish delay,
	/// 3 the drift hold, 4 the fence penalty, 5 and 6 the edge and drift pop-ups, 7 the final-lap
	/// message, 8 and 9 the ad checks for store and finish pages, 10 the time-bonus pop-up.
	/// </summary>
	public bool[] timerG = new bool[11];
	public float[] timerGCurTime = new float[11];
	/// <summary>
	/// Target seconds per slot, in the same order; slot 1's 6000 is the race length at which the
	/// clock itself would end the race.
	/// </summary>
	private float[] timerGTargetTime = new float[] {3f, 6000f, 3f, 2f, 2f, 1f, 1f, 3f, 2f, 2f, 1f};

	//localization
	private string[,] localiz = new string[,] {{"ENGLISH","LANGUAGE","FREE\nCOINS","CUSTOMIZE","NEXT","BUY","BACK","PLAY","BODY","WHEEL","HOME","RESTART","PLAY","Time score: ","Drift score: ","Edge coins: ","Total score:","FREE","get free","buy coins","MUSIC","SOUND","GRAPHICS",
		"ON","OFF","LOW","HIGH","OK","CANCEL","You don't have enough coins","length: ","total laps: ","best score: ","unlock car for","unlock level for",
		"READY!","SET!","GO!","new best score!","lap ","km/h","Final lap!","drift: ","edge: ","loading ...","View video"}, 
												{"РУССКИЙ","ЯЗЫК","МОНЕТЫ\nДАРОМ","ТЮНИНГ","ДАЛЕЕ","КУПИТЬ","НАЗАД","ИГРА","КУЗОВ","КОЛЕСО","ГАРАЖ","ЗАНОВО","ИГРА","Очки за время: ","Очки за дрифт: ","Монеты за край: ","Общий результат:","БЕСПЛАТНО","бесплатно","купи монеты","МУЗЫКА","ЗВУКИ","ГРАФИКА",
		"ВКЛ","ВЫКЛ","НИЗКАЯ","ВЫСОКАЯ","ОК","ОТМЕНА","у Вас недостаточно монет","длинна: ","кругов: ","лучший результат: ","купить авто за","разблокировать за",
		"НА СТАРТ!","ВНИМАНИЕ!","ПОЕХАЛИ!","новый рекорд!","круг ","км/ч","Последний круг!","дрифт: ","край: ","загрузка ...","Показ видео"}};

	//start
	private void Start() 
	{ 
		// Runs first so the saved language, coins, unlocks and colors are in place before labels
		// are localized and the first page is drawn; on a first run it writes the defaults
		// instead.
		LoadFile();

		changeLocalization(curLanguage);
		changeCarStatus("menu");
		changeCameraStatus("menu");

		// References below are found by name and hierarchy, so the scene needs an object named Car
		// carrying CarController and audio sources, a MultiTouchUI on panelCarInput, and a
		// TrialRot on the first child of bonusTimeTrial.
		audios = GetComponents<AudioSource>();
		carAudios = GameObject.Find("Car").GetComponents<AudioSource>();
		carController = GameObject.Find("Car").GetComponent<CarController>();
		carUIController = GetComponent<CarUIController>();
		multiTouchUI = panelCarInput.GetComponent<MultiTouchUI>();
		trialRot = bonusTimeTrial.transform.GetChild(0).GetComponent<TrialRot>();

		// Paints the fixed blocks of the car palette; the body block (0,24) and wheel block
		// (16,16) are repainted with the saved colors when ShowPanel opens the garage.
		SetCarTextureColor(0, 24, 8, 32, 1, 1, 1); 
		SetCarTextureColor(8, 24, 16, 32, 0.05f, 0.05f, 0.05f); 
		SetCarTextureColor(16, 24, 24, 32, 0.1f, 0.1f, 0.1f);
		SetCarTextureColor(24, 24, 32, 32, 0.1f, 0.1f, 0.1f);
		SetCarTextureColor(0, 16, 8, 24, 0.1f, 0, 0);
		SetCarTextureColor(8, 16, 16, 24, 0.05f, 0.05f, 0.05f);
		SetCarTextureColor(16, 16, 24, 24, 0.1f, 0.1f, 0.1f);
		SetCarTextureColor(16, 0, 24, 8, 0.7058824f, 0.7058824f, 0.7058824f);
		SetCarTextureColor(24, 0, 32, 8, 0.2549020f, 0.2862745f, 0.2980392f);
		SetCarTextureColor(0, 0, 8, 8, 0.7058824f, 0.7058824f, 0.7058824f);

		// Opens the garage, which redirects to the buy page when the saved car is still locked.
		ShowPanel(0);

		audios [0].clip = audioBackground0;
		if (musicOn) {audios [0].Play ();} else {audios [0].Stop ();}

		// The graphics flag starts every session off regardless of what LoadFile read.
		graphicsOn = false;

		// Marks the fence-penalty slot as already expired, so gameContinue does not resume timer 4
		// before any fence has been hit.
		timerGCurTime [4] = timerGTargetTime [4] + 1;

		// Initialize the Google Mobile Ads SDK.
		string appId = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";
		MobileAds.Initialize (appId);

		// Get singleton reward based video ad reference.
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;

		// Called when an ad request has successfully loaded.
		this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;

		// Called when an ad request failed to load.
		this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;

		// Called when an ad is shown.
		this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;

		// Called when the ad starts to play.
		this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;

		// Called when the user should be rewarded for watching a video.
		this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;

		// Called when the ad is closed.
		this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;

		// Called when the ad click caused the user to leave the application.
		this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

		// Starts loading the first ad so one can be ready when the store or finish page checks
		// IsLoaded.
		this.RequestRewardBasedVideo();
	}

	//update
	private void Update() 
	{
		// Coin icons pulse only while the coin bar or the no-coins overlay is visible.
		if (panel [11].activeSelf || panel [12].activeSelf) {CoinScale ();}

		// Each active counter steps once per frame until it reaches its end value.
		if (counterCoinsActive) {CounterCoins (counterCoinsTemp, counterCoinsEnd, counterCoinsVal);}
		if (counterCoins2Active) {CounterCoins2 (counterCoins2Temp, counterCoins2End, counterCoins2Val);}

		for (int i = 0; i < timerG.Length; i++) 
		{
			if (timerG [i] == true) 
			{
				timerGCurTime [i] += Time.deltaTime; 
				if (timerGCurTime [i] >= timerGTargetTime [i]) {timerGEnd (i);}
			}
		}

		// Splits timer 0's three seconds into thirds: up to 1 s shows the READY text, up to 2 s
		// SET, then GO until timerGEnd(0) hands control to the race clock.
		if (timerG [0] == true) 
		{
			if (timerGCurTime [0] <= timerGTargetTime [0] * 0.333f) {textInGameCountdown.text = localiz [curLanguage, 35];}
			if (timerGCurTime [0] > timerGTargetTime [0] * 0.333f && timerGCurTime [0] <= timerGTargetTime [0] * 0.666f) {textInGameCountdown.text = localiz [curLanguage, 36];}
			if (timerGCurTime [0] > timerGTargetTime [0] * 0.666f) {textInGameCountdown.text = localiz [curLanguage, 37];}
		}
		else if (timerG [7] == true) {textInGameCountdown.text = localiz [curLanguage, 41];}
		else {textInGameCountdown.text = string.Empty;}

		// Minimap dot and fall check run only while the race clock is running.
		if (timerG [1] == true) 
		{
			// Dropping below y = -1 counts as leaving the track and ends the race without a score.
			if (carInMenu.transform.position.y < -1) {gameStop ();}
			// World X and Z map to minimap pixels at -1.4 px per unit on both axes (175 / 2.5 / 50
			// and 105 / 1.5 / 50); e.g. x = -59 gives +82.6. gameStart and bonusTranslate use the
			// same mapping.
			float mapX = carInMenu.transform.position.x * -1 / 50 * 175 / 2.5f;
			float mapY = carInMenu.transform.position.z * -1 / 50 * 105 / 1.5f;
			// The map origin sits 205 px left of the HUD's right edge and at -285 vertically, so
			// the dot follows the car on a map anchored to the right side.
			dot.transform.localPosition = new Vector3 (dot.transform.parent.parent.GetComponent<RectTransform>().rect.width - 205 + mapX, -285 + mapY, 0);
		}

		// Edge pop-up fades from alpha 1 to 0 over timer 5's one second while rising 100 px from
		// -230; e.g. at 0.5 s alpha is 0.5 and y is -180.
		if (timerG [5] == true) 
		{
			Color temp = textPointsEdgeClear.color; 
			temp.a = 1 - (timerGCurTime [5] / timerGTargetTime [5]); 
			textPointsEdgeClear.color = temp; 

			float v = -230 + (timerGCurTime [5] / timerGTargetTime [5] * 100); 
			textPointsEdgeClear.transform.localPosition = new Vector3 (textPointsEdgeClear.transform.parent.parent.GetComponent<RectTransform>().rect.width - 175f, v, 0);

			textPointsEdgeClear.transform.GetChild (0).GetComponent<Image> ().color = temp; 
		}
		// Drift pop-up fades the same way, but only the white banked value floats up; the red
		// shade set in countInGameScore for a streak lost to a fence has a green value below the
		// threshold and stays at -230.
		if (timerG [6] == true) 
		{
			Color temp = textPointsDriftClear.color; 
			temp.a = 1 - (timerGCurTime [6] / timerGTargetTime [6]); 
			textPointsDriftClear.color = temp; 

			float v = -230;
			temp = textPointsDriftClear.color; 
			if (temp.g > 0.11764706f) {
				v = -230 + (timerGCurTime [6] / timerGTargetTime [6] * 100);
			}
			textPointsDriftClear.transform.localPosition = new Vector3 (680, v, 0);
		}
		// Time-bonus pop-up fades and rises over one second, centered horizontally on the HUD.
		if (timerG [10] == true) 
		{
			Color temp = textPlusTimeTrial.color; 
			temp.a = 1 - (timerGCurTime [10] / timerGTargetTime [10]); 
			textPlusTimeTrial.color = temp; 

			float v = -230 + (timerGCurTime [10] / timerGTargetTime [10] * 100); 
			textPlusTimeTrial.transform.localPosition = new Vector3 (textPlusTimeTrial.transform.parent.parent.GetComponent<RectTransform>().rect.width / 2, v, 0);
		}

		// Showroom turntable at 20 degrees per second; the mirror copies the angles but keeps Z at
		// 180 so it stays upside down beneath the car.
		if (carStatus == "menu") 
		{
			carInMenu.transform.Rotate (0, Time.deltaTime * 20f, 0, Space.World);
			Vector3 r = carInMenu.transform.eulerAngles; 
			mirrorInMenu.transform.eulerAngles = new Vector3 (r.x, r.y, 180);
		}

		if (panel [5].activeSelf) 
		{
			// Scoring runs every frame the race HUD is visible, including the countdown and the
			// finish delay.
			countInGameScore (); 

			textInGameCountdownTime.text = String.Empty;
			if (timerG [1] == true && levelMode [level] == 1) 
			{
				// Seconds left in a time trial: 30 base plus earned bonus minus race time. Only
				// the last five seconds are shown, each digit fading as its second passes; e.g. v
				// = 3.4 shows "4" at alpha 0.4.
				float v = 30 + bonusTime - timerGCurTime [1];
				if (v > 0 && v <= 1) {textInGameCountdownTime.text = "1"; textInGameCountdownTime.color = new Color (1, 1, 1, v);}
				if (v > 1 && v <= 2) {textInGameCountdownTime.text = "2"; textInGameCountdownTime.color = new Color (1, 1, 1, -1 + v);}
				if (v > 2 && v <= 3) {textInGameCountdownTime.text = "3"; textInGameCountdownTime.color = new Color (1, 1, 1, -2 + v);}
				if (v > 3 && v <= 4) {textInGameCountdownTime.text = "4"; textInGameCountdownTime.color = new Color (1, 1, 1, -3 + v);}
				if (v > 4 && v <= 5) {textInGameCountdownTime.text = "5"; textInGameCountdownTime.color = new Color (1, 1, 1, -4 + v);}
			}
		}

		// These slots refresh the ad-dependent store text and finish-page ad button; each ends
		// after two seconds and is restarted on the next frame, so ad readiness is rechecked every
		// two seconds while the page is open.
		if (panel [8].activeSelf && timerG [8] == false) {timerGStart (8);}
		if (panel [7].activeSelf && timerG [9] == false) {timerGStart (9);}

		// Ground shadow follows the car on the plane y = 0, offset 0.2 on X and Z and turned only
		// about the vertical axis.
		if (shadowObject.activeSelf) 
		{
			float x = carInMenu.transform.position.x;
			float z = carInMenu.transform.position.z;
			shadowObject.transform.position = new Vector3 (x + 0.2f, 0, z + 0.2f);
			Vector3 r = carInMenu.transform.eulerAngles; 
			shadowObject.transform.eulerAngles = new Vector3 (0, r.y, 0); 
		}
	}

//start panel

	public void ShowPanel(int id) 
	{
		// Every page except the race HUD shows the coin bar and renders its canvas in camera
		// space; the HUD switches its canvas to overlay.
		if (id != 5) 
		{
			textTotalCoins.text = totalCoins.ToString ("n0");
			panel [12].SetActive (true);
			panel [12].transform.parent.gameObject.GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceCamera;
		} else {panel [12].SetActive (false); panel [5].transform.parent.gameObject.GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceOverlay;}

		// Only pages 0-7 are made exclusive here; overlays 8 and above keep whatever state they
		// had.
		for (int a = 0; a <= 7; a++) 
		{
			if (a == id) {panel [a].SetActive (true);} 
			else {panel [a].SetActive (false);} 
		}

		// Locked selections redirect to their purchase page through a recursive call that runs
		// this whole method for page 1 or 3.
		if (id == 0 && carUnlocked [car] == false) {ShowPanel (1);}
		if (id == 2 && levelUnlocked [level] == false) {ShowPanel (3);}

		if (id == 1) {textCarPrice.text = carPrice [car].ToString ("n0");}
		if (id == 3) {textLevelPrice.text = levelPrice [level].ToString ("n0");} 

		if (id == 4) {CustomPart (0);} 

		// Swaps the showroom body mesh and rebuilds its colliders for the new shape: one solid
		// box, plus one trigger box stretched to three times its depth.
		if (id == 0 || id == 1) 
		{
			BodyInMenu.GetComponent<MeshFilter> ().mesh = carMesh [car]; 
			mirrorBody.GetComponent<MeshFilter> ().mesh = carMesh [car];
			BoxCollider[] bcArray = BodyInMenu.GetComponents<BoxCollider> (); 
			foreach (BoxCollider bc in bcArray) {Destroy (bc);} 
			BodyInMenu.AddComponent<BoxCollider>();
			BoxCollider temp = BodyInMenu.AddComponent<BoxCollider>();
			temp.isTrigger = true;
			temp.size = new Vector3 (temp.size.x, temp.size.y, temp.size.z * 3);
		}

		if (id == 2 || id == 3) 
		{
			// Level pages show the track miniature and its stats; every other page hides the
			// miniature's parent.
			levelMiniature.transform.parent.gameObject.SetActive(true); 
			levelMiniature.GetComponent<MeshFilter> ().mesh = levelMiniatureMesh [level];
			textLevelLength1.text = localiz[curLanguage, 30] + levelLength [level];
			textLevelLength2.text = localiz[curLanguage, 30] + levelLength [level]; 
			textLevelLaps1.text = localiz[curLanguage, 31] + levelLaps [level];
			textLevelLaps2.text = localiz[curLanguage, 31] + levelLaps [level];

			// Lap races show length and laps; time trials hide those texts by zero alpha and show
			// the trial badges instead.
			if (levelMode [level] == 0) 
			{
				textLevelLength1.color = new Color (1, 1, 1, 1);
				textLevelLength2.color = new Color (1, 1, 1, 1);
				textLevelLaps1.color = new Color (1, 1, 1, 1);
				textLevelLaps2.color = new Color (1, 1, 1, 1);
				objTimeTrial0.SetActive (false);
				objTimeTrial1.SetActive (false);
			}
			else 
			{
				textLevelLength1.color = new Color (1, 1, 1, 0);
				textLevelLength2.color = new Color (1, 1, 1, 0);
				textLevelLaps1.color = new Color (1, 1, 1, 0);
				textLevelLaps2.color = new Color (1, 1, 1, 0);
				objTimeTrial0.SetActive (true);
				objTimeTrial1.SetActive (true);
			}

			textLevelBestScore.text = localiz[curLanguage, 32] + levelBestScore [level].ToString ("n0");
		}
		else {levelMiniature.transform.parent.gameObject.SetActive(false);}

		// Garage, buy and customize pages reposition the car; its rotation is saved first and
		// restored last so the turntable spin continues where it was.
		if (id == 0 || id == 1 || id == 4) 
		{
			if (graphicsOn) {mirrorInMenu.SetActive (true);} else {mirrorInMenu.SetActive (false);}

			changeCarStatus ("menu"); 
			// Applies both saved colors; customizePart ends as "body", which matches the body tab
			// that CustomPart(0) selects on the customize page.
			customizePart = "wheel"; CustomizeNewColor (carWheelColor [car]); 
			customizePart = "body"; CustomizeNewColor (carBodyColor [car]); 

			// Car and mirror are reset to the origin at 180 degrees before the wheels are placed,
			// so the per-car wheel positions, given in world space, land the same way for every
			// car.
			Quaternion rotTemp = carInMenu.transform.rotation; 
			carInMenu.transform.position = new Vector3(0, 0, 0);
			carInMenu.transform.rotation = Quaternion.Euler(0, 180, 0);
			mirrorInMenu.transform.position = new Vector3(0, 0, 0);
			mirrorInMenu.transform.rotation = Quaternion.Euler(0, 180, 0);

			WheelFRInMenu.transform.position = WheelFRInMenuPos [car];
			WheelBRInMenu.transform.position = WheelBRInMenuPos [car];

			// Left wheels reuse the right-wheel entries with X negated.
			WheelFLInMenu.transform.position = WheelFRInMenuPos [car];
			WheelFLInMenu.transform.position = new Vector3 (-WheelFLInMenu.transform.position.x,WheelFLInMenu.transform.position.y, WheelFLInMenu.transform.position.z);

			WheelBLInMenu.transform.position = WheelBRInMenuPos [car];
			WheelBLInMenu.transform.position = new Vector3 (-WheelBLInMenu.transform.position.x,WheelBLInMenu.transform.position.y, WheelBLInMenu.transform.position.z);

			Wheel_FR.transform.position = WheelFRInMenuPos [car];

			Wheel_FL.transform.position = WheelFRInMenuPos [car];
			Wheel_FL.transform.position = new Vector3 (-Wheel_FL.transform.position.x,Wheel_FL.transform.position.y, Wheel_FL.transform.position.z);

			Wheel_BR.transform.position = WheelBRInMenuPos [car];

			Wheel_BL.transform.position = WheelBRInMenuPos [car];
			Wheel_BL.transform.position = new Vector3 (-Wheel_BL.transform.position.x,Wheel_BL.transform.position.y, Wheel_BL.transform.position.z);

			// Mirror wheels take the opposite side's position because the reflection swaps left
			// and right.
			mirrorWheelFR.transform.parent.position = Wheel_FL.transform.position;
			mirrorWheelFL.transform.parent.position = Wheel_FR.transform.position;
			mirrorWheelBR.transform.parent.position = Wheel_BL.transform.position;
			mirrorWheelBL.transform.parent.position = Wheel_BR.transform.position;

			mirrorWheelFR.transform.parent.rotation = WheelFRInMenu.transform.rotation;
			mirrorWheelFL.transform.parent.rotation = WheelFLInMenu.transform.rotation;
			mirrorWheelBR.transform.parent.rotation = WheelBRInMenu.transform.rotation;
			mirrorWheelBL.transform.parent.rotation = WheelBLInMenu.transform.rotation;

			carInMenu.transform.position = carInMenuPos [car];
			// The mirror sits at the negated car position, below the floor.
			mirrorInMenu.transform.position = -carInMenuPos [car];
			carInMenu.transform.rotation = rotTemp; 
		} 
		else if (id == 5) {changeCarStatus ("game"); mirrorInMenu.SetActive (false);} 
		else if (id == 6) {changeCarStatus ("pause");} 
		else if (id == 7) {changeCarStatus ("hidden");} 
		else {changeCarStatus ("hidden"); mirrorInMenu.SetActive (false);}

		// Background tint: non-level pages use the sand palette, while level pages tint by
		// scenery, with level n and n+4 sharing a palette.
		if (id != 2 && id != 3) 
		{
			objColor0.GetComponent<Image>().color = new Color(0.8039216f, 0.7607843f, 0.6156863f);
			materialRadial.SetColor("_ColorA", new Color(1f, 0.8156863f, 0.6117647f)); 
			materialRadial.SetColor("_ColorB", new Color(0.5882353f, 0.5450981f, 0.4313726f)); 
		} 
		else 
		{
			if (level == 0 || level == 4) 
			{
				objColor0.GetComponent<Image>().color = new Color(0.8039216f, 0.7607843f, 0.6156863f);
				objColor1.GetComponent<Image>().color = new Color(0.8039216f, 0.7607843f, 0.6156863f);
				objColor2.GetComponent<Image>().color = new Color(0.8039216f, 0.7607843f, 0.6156863f);
				objColor3.GetComponent<Image>().color = new Color(0.8039216f, 0.7607843f, 0.6156863f);
				objColor4.GetComponent<Image>().color = new Color(0.8039216f, 0.7607843f, 0.6156863f);
				objColor5.GetComponent<Image>().color = new Color(0.8039216f, 0.7607843f, 0.6156863f);
				objColor6.GetComponent<Image>().color = new Color(0.8039216f, 0.7607843f, 0.6156863f);
				materialRadial.SetColor("_ColorA", new Color(1f, 0.8156863f, 0.6117647f)); 
				materialRadial.SetColor("_ColorB", new Color(0.5882353f, 0.5450981f, 0.4313726f)); 
			}
			if (level == 1 || level == 5) 
			{
				objColor0.GetComponent<Image>().color = new Color(0.9215686f, 0.8078431f, 0.7137255f);
				objColor1.GetComponent<Image>().color = new Color(0.9215686f, 0.8078431f, 0.7137255f);
				objColor2.GetComponent<Image>().color = new Color(0.9215686f, 0.8078431f, 0.7137255f);
				objColor3.GetComponent<Image>().color = new Color(0.9215686f, 0.8078431f, 0.7137255f);
				objColor4.GetComponent<Image>().color = new Color(0.9215686f, 0.8078431f, 0.7137255f);
				objColor5.GetComponent<Image>().color = new Color(0.9215686f, 0.8078431f, 0.7137255f);
				objColor6.GetComponent<Image>().color = new Color(0.9215686f, 0.8078431f, 0.7137255f);
				materialRadial.SetColor("_ColorA", new Color(0.9294118f, 0.7568628f, 0.7137255f)); 
				materialRadial.SetColor("_ColorB", new Color(0.7803922f, 0.6823529f, 0.7058824f)); 
			}
			if (level == 2 || level == 6) 
			{
				objColor0.GetComponent<Image>().color = new Color(0.5882353f, 0.654902f, 0.7450981f);
				objColor1.GetComponent<Image>().color = new Color(0.5882353f, 0.654902f, 0.7450981f);
				objColor2.GetComponent<Image>().color = new Color(0.5882353f, 0.654902f, 0.7450981f);
				objColor3.GetComponent<Image>().color = new Color(0.5882353f, 0.654902f, 0.7450981f);
				objColor4.GetComponent<Image>().color = new Color(0.5882353f, 0.654902f, 0.7450981f);
				objColor5.GetComponent<Image>().color = new Color(0.5882353f, 0.654902f, 0.7450981f);
				objColor6.GetComponent<Image>().color = new Color(0.5882353f, 0.654902f, 0.7450981f);
				materialRadial.SetColor("_ColorA", new Color(0.6117647f, 0.6745098f, 0.7647059f)); 
				materialRadial.SetColor("_ColorB", new Color(0.3921569f, 0.4745098f, 0.5960785f)); 
			}
			if (level == 3 || level == 7) 
			{
				objColor0.GetComponent<Image>().color = new Color(0.8078431f, 0.8509804f, 0.6745098f);
				objColor1.GetComponent<Image>().color = new Color(0.8078431f, 0.8509804f, 0.6745098f);
				objColor2.GetComponent<Image>().color = new Color(0.8078431f, 0.8509804f, 0.6745098f);
				objColor3.GetComponent<Image>().color = new Color(0.8078431f, 0.8509804f, 0.6745098f);
				objColor4.GetComponent<Image>().color = new Color(0.8078431f, 0.8509804f, 0.6745098f);
				objColor5.GetComponent<Image>().color = new Color(0.8078431f, 0.8509804f, 0.6745098f);
				objColor6.GetComponent<Image>().color = new Color(0.8078431f, 0.8509804f, 0.6745098f);
				materialRadial.SetColor("_ColorA", new Color(0.5294118f, 0.6901961f, 0.5333334f)); 
				materialRadial.SetColor("_ColorB", new Color(0.2627451f, 0.4627451f, 0.3882353f)); 
			}
		}
	}

	/// <summary>
	/// Toggles overlay id, then settles conflicts with other overlays and refreshes texts that
	/// depend on it.
	/// </summary>
	public void ShowTempPanel(int id)
	{
		if (panel [id].activeSelf) {panel [id].SetActive (false);} 
		else {panel [id].SetActive (true);}

		// Opening the store overlay from settings or from the no-coins overlay replaces that
		// overlay, and the store is forced on since the toggle above may have turned it off.
		if (id == 8 && panel [9].activeSelf) {panel [8].SetActive (true); panel [9].SetActive (false);} 
		if (id == 8 && panel [11].activeSelf) {panel [8].SetActive (true); panel [11].SetActive (false);}
		// Closing the confirm overlay redraws the car or level page, which shows the owned page
		// when getProduct has just unlocked the item.
		if (id == 10 && panel [10].activeSelf == false) {if (waitProduct == "car") {checkCar ();} if (waitProduct == "level") {checkLevel ();}}

		// Settings overlay labels are refreshed each time it is toggled, in the current language.
		if (id == 9) 
		{
			if (musicOn == true) {textMusic.text = localiz[curLanguage, 23];} else {textMusic.text = localiz[curLanguage, 24];}
			if (soundOn == true) {textSound.text = localiz[curLanguage, 23];} else {textSound.text = localiz[curLanguage, 24];}
			if (graphicsOn == true) {textGraphics.text = localiz[curLanguage, 26];} else {textGraphics.text = localiz[curLanguage, 25];}
		} 

		// While pause, finish, store or settings are up, or no level page is showing, the
		// background uses the sand color; otherwise it follows the level palette.
		if (panel [6].activeSelf || panel [7].activeSelf || panel [8].activeSelf || panel [9].activeSelf) 
		{
			objColor0.GetComponent<Image>().color = new Color(0.8039216f, 0.7607843f, 0.6156863f);
		} 
		else if (panel [2].activeSelf == false && panel [3].activeSelf == false) 
		{
			objColor0.GetComponent<Image>().color = new Color(0.8039216f, 0.7607843f, 0.6156863f);
		} 
		else 
		{
			if (level == 0 || level == 4) {objColor0.GetComponent<Image>().color = new Color(0.8039216f, 0.7607843f, 0.6156863f);}
			if (level == 1 || level == 5) {objColor0.GetComponent<Image>().color = new Color(0.9215686f, 0.8078431f, 0.7137255f);}
			if (level == 2 || level == 6) {objColor0.GetComponent<Image>().color = new Color(0.5882353f, 0.654902f, 0.7450981f);}
			if (level == 3 || level == 7) {objColor0.GetComponent<Image>().color = new Color(0.8078431f, 0.8509804f, 0.6745098f);}
		}
	}

	/// <summary>
	/// Opens the confirm overlay only when the car is affordable; the coins are taken later by
	/// getProduct.
	/// </summary>
	public void buyCar()
	{
		if (carPrice [car] <= totalCoins) 
		{
			textConfirmProduct.text = localiz[curLanguage, 33];
			textConfirmPrice.text = carPrice [car].ToString("n0");
			waitProduct = "car";
			ShowTempPanel (10);
		} else {ShowTempPanel (11);}
	}

	public void buyLevel()
	{
		if (levelPrice [level] <= totalCoins)
		{
			textConfirmProduct.text = localiz[curLanguage, 34];
			textConfirmPrice.text = levelPrice [level].ToString("n0");
			waitProduct = "level";
			ShowTempPanel (10);
		} else {ShowTempPanel (11);}
	}

	/// <summary>
	/// Cycles cars with wraparound, e.g. from the last index back to 0, saves the choice and shows
	/// the garage or buy page for the new car.
	/// </summary>
	public void changeCar(bool nextCar)
	{
		if (nextCar) 
		{
			car+= 1; if (car >= carPrice.Length) {car = 0;}
		} 
		else 
		{
			car-= 1; if (car < 0) {car = carPrice.Length-1;}
		} 

		SaveFile ();
		checkCar ();
	}

	/// <summary>
	/// Same wraparound over levels, bounded by levelPrice.Length.
	/// </summary>
	public void changeLevel(bool nextLevel)
	{
		if (nextLevel) 
		{
			level+= 1; if (level >= levelPrice.Length) {level = 0;}
		} 
		else 
		{
			level-= 1; if (level < 0) {level = levelPrice.Length-1;}
		} 

		SaveFile ();
		checkLevel ();
	}

	/// <summary>
	/// Shows the garage when the current car is owned, otherwise its buy page.
	/// </summary>
	private void checkCar() 
	{
		if (carUnlocked [car] == true) 
		{
			ShowPanel (0);
		} 
		else 
		{
			ShowPanel (1);
		}
	}

	private void checkLevel() 
	{
		if (levelUnlocked [level] == true) 
		{
			ShowPanel (2);
		} 
		else 
		{
			ShowPanel (3);
		}
	}

	/// <summary>
	/// Spends coins on the item named by waitProduct and unlocks it, then counts the readout down
	/// from the old balance to the new one. Affordability was checked when buyCar or buyLevel
	/// opened the confirm overlay.
	/// </summary>
	public void getProduct ()
	{
		if (waitProduct == "car") 
		{
			counterCoinsTemp = totalCoins;
			totalCoins -= carPrice [car];
			counterCoinsVal = carPrice [car];
			counterCoinsEnd = totalCoins;
			counterCoinsPlus = false;
			counterCoinsActive = true;
			carUnlocked [car] = true;
		}
		if (waitProduct == "level") 
		{
			counterCoinsTemp = totalCoins;
			totalCoins -= levelPrice [level];
			counterCoinsVal = levelPrice [level];
			counterCoinsEnd = totalCoins;
			counterCoinsPlus = false;
			counterCoinsActive = true;
			levelUnlocked [level] = true;
		}

		if (soundOn) {audios [2].Play ();}
		SaveFile ();
	}

	/// <summary>
	/// Zero or negative earnings skip both the coin sound and both counter animations.
	/// </summary>
	private void getMoneyOnFinish (int val) {if (val > 0) {getMoney (val); getMoney2 (val);}}
	/// <summary>
	/// Adds coins up to the 99,999,999 cap; e.g. 99,995,000 plus 10,000 sets the total to the cap
	/// and animates only the 5,000 actually added.
	/// </summary>
	public void getMoney(int val)
	{
		if (totalCoins + val > 99999999) 
		{
			counterCoinsTemp = totalCoins;
			totalCoins = 99999999;
			counterCoinsVal = 99999999 - counterCoinsTemp;
			counterCoinsEnd = totalCoins;
			counterCoinsPlus = true;
			counterCoinsActive = true;
		} 
		else 
		{
			counterCoinsTemp = totalCoins;
			totalCoins += val;
			counterCoinsVal = val;
			counterCoinsEnd = totalCoins;
			counterCoinsPlus = true;
			counterCoinsActive = true;
		}
		if (soundOn) {audios [2].Play ();}
		SaveFile ();
	}
	/// <summary>
	/// Counts the finish-page label up from 0 to val; it does not touch totalCoins.
	/// </summary>
	private void getMoney2(int val)
	{
		counterCoins2Temp = 0;
		counterCoins2Val = val;
		counterCoins2End = val;
		counterCoins2Active = true;
	}

	/// <summary>
	/// Moves the shown total by amount per second, at least 1 per frame, so any change takes about
	/// one second; e.g. 5,000 at 60 fps moves 83 per frame. On reaching end it clamps, stops and
	/// saves.
	/// </summary>
	private void CounterCoins (int current, int end, int amount)
	{
		if (counterCoinsPlus == true) 
		{
			counterCoinsTemp = current + Mathf.Max (1, Mathf.RoundToInt (amount * Time.deltaTime));
			if (counterCoinsTemp >= end) {counterCoinsTemp = end; counterCoinsActive = false; SaveFile ();}
		} 
		else 
		{
			counterCoinsTemp = current - Mathf.Max (1, Mathf.RoundToInt (amount * Time.deltaTime));
			if (counterCoinsTemp <= end) {counterCoinsTemp = end; counterCoinsActive = false; SaveFile ();}
		}
		textTotalCoins.text = counterCoinsTemp.ToString ("n0");
	}

	/// <summary>
	/// Same per-second stepping for the finish-page counter, counting up only.
	/// </summary>
	private void CounterCoins2 (int current, int end, int amount)
	{
		counterCoins2Temp = current + Mathf.Max (1, Mathf.RoundToInt (amount * Time.deltaTime));
		if (counterCoins2Temp >= end) {counterCoins2Temp = end; counterCoins2Active = false;}
		textCoinsFinish.text = counterCoins2Temp.ToString ("n0");
	}

	/// <summary>
	/// Music restarts only when neither the pause nor the finish page is showing.
	/// </summary>
	public void changeMusicOn()
	{
		musicOn = !musicOn;
		if (musicOn == true) 
		{
			textMusic.text = localiz[curLanguage, 23];
			if (panel [6].activeSelf == false && panel [7].activeSelf == false) {audios [0].Play ();}
		}
		else 
		{
			textMusic.text = localiz[curLanguage, 24];
			audios [0].Stop();
		}
		SaveFile ();
	}
	public void changeSoundOn()
	{
		soundOn = !soundOn;
		if (soundOn == true) {textSound.text = localiz[curLanguage, 23];} 
		else {textSound.text = localiz[curLanguage, 24];}
		SaveFile ();
	}
	/// <summary>
	/// The mirror only comes back on while the car is in menu status.
	/// </summary>
	public void changeGraphicsOn()
	{
		graphicsOn = !graphicsOn;
		if (graphicsOn == true) 
		{
			textGraphics.text = localiz[curLanguage, 26];
			if (carStatus == "menu") {mirrorInMenu.SetActive (true);}
		}
		else 
		{
			textGraphics.text = localiz[curLanguage, 25];
			mirrorInMenu.SetActive (false);
		}
		SaveFile ();
	}

	/// <summary>
	/// Steps to the next language row, wrapping to 0 after the last, then saves and relabels the
	/// UI.
	/// </summary>
	public void changeLanguage()
	{
		curLanguage++;
		if (curLanguage >= localiz.GetLength(0)) {curLanguage = 0;}
		SaveFile ();
		changeLocalization (curLanguage);
	}

	public void playButtonSound() 
	{
		if (soundOn) {audios [1].Play ();}
	}

//start customize

	public void CustomPart(int id)
	{
		if (id == 0) 
		{
			buttonCustomizeBody.GetComponent<Image>().color = new Color(0.8039216f, 0.7607843f, 0.6156863f);
			buttonCustomizeBody.GetComponentInChildren<Text> ().color = new Color (0, 0, 0);
			buttonCustomizeWheel.GetComponent<Image>().color = new Color(0.2549020f, 0.2862745f, 0.2980392f); 
			buttonCustomizeWheel.GetComponentInChildren<Text> ().color = new Color (1, 1, 1);
			customizePart = "body";
		}
		if (id == 1) 
		{
			buttonCustomizeBody.GetComponent<Image>().color = new Color(0.2549020f, 0.2862745f, 0.2980392f);
			buttonCustomizeBody.GetComponentInChildren<Text> ().color = new Color (1, 1, 1);
			buttonCustomizeWheel.GetComponent<Image>().color = new Color(0.8039216f, 0.7607843f, 0.6156863f);
			buttonCustomizeWheel.GetComponentInChildren<Text> ().color = new Color (0, 0, 0);
			customizePart = "wheel";
		}
		imageCustomizeButtons.GetComponent<ScrollRect> ().verticalNormalizedPosition = 1;
	}

	/// <summary>
	/// id is the child index of the pressed color button; 0 paints the default grey 0.78 instead of
	/// the button's own color, and the choice is stored per car and saved.
	/// </summary>
	public void CustomizeNewColor(int id)
	{
		if (customizePart == "body") 
		{
			Color tempColor = panelCustomizeButtons.transform.GetChild(id).GetComponent<Image>().color;
			if (id > 0) {SetCarTextureColor (0, 24, 8, 32, tempColor.r, tempColor.g, tempColor.b);}
			else {SetCarTextureColor (0, 24, 8, 32, 0.78f, 0.78f, 0.78f);}
			carBodyColor [car] = id;
		}
		if (customizePart == "wheel") 
		{
			Color tempColor = panelCustomizeButtons.transform.GetChild(id).GetComponent<Image>().color;
			if (id > 0) {SetCarTextureColor (16, 16, 24, 24, tempColor.r, tempColor.g, tempColor.b);}
			else {SetCarTextureColor (16, 16, 24, 24, 0.78f, 0.78f, 0.78f);}
			carWheelColor [car] = id;
		}
		SaveFile ();
	}

	/// <summary>
	/// Fills the half-open rectangle from (xStart, yStart) up to but excluding (xEnd, yEnd) and
	/// uploads the texture once at the end; e.g. (0, 24, 8, 32) covers 64 pixels.
	/// </summary>
	private void SetCarTextureColor(int xStart, int yStart, int xEnd, int yEnd, float r, float g, float b)
	{
		for (int y=yStart; y < yEnd; y++) 
		{
			for (int x=xStart; x < xEnd; x++) 
			{
				Color color = new Color(r,g,b);
				carTexture.SetPixel(x, y, color);
			}
		}
		carTexture.Apply ();
	}

//start lobby

	private void CoinScale()
	{
		if (coinScaleStage == 0) 
		{
			coinScalePause -= Time.deltaTime;
			if (coinScalePause <= 0) {coinScaleStage = 1; coinScalePause = 5;}
		}

		if (coinScaleStage == 1)
		{
			coinScale += 2*Time.deltaTime;
			imageCoin0.rectTransform.localScale = new Vector3 (coinScale, coinScale, 1);
			imageCoin1.rectTransform.localScale = new Vector3 (coinScale, coinScale, 1);
			if (coinScale >= 1.7f) {coinScaleStage = 2;}
		}
		if (coinScaleStage == 2)
		{
			coinScale -= 2*Time.deltaTime;
			if (coinScale <= 1f) {coinScale = 1; coinScaleStage = 0;}
			imageCoin0.rectTransform.localScale = new Vector3 (coinScale, coinScale, 1);
			imageCoin1.rectTransform.localScale = new Vector3 (coinScale, coinScale, 1);
		}
	}

//start game

	public void gameStart()
	{
		// Race view: fog and the second camera on, and the car parts moved to layer 9.
		Camera.main.GetComponent<Fog>().enabled = true;
		secondCamera.SetActive(true); 
		BodyInMenu.layer = 9;
		WheelFR.layer = 9;
		WheelFL.layer = 9;
		WheelBR.layer = 9;
		WheelBL.layer = 9;
		Wheel_FR.transform.parent.gameObject.SetActive(true);
		// Road, fence and edge get both a render mesh and a collider mesh; environment and lines
		// are visual only.
		road.GetComponent<MeshFilter> ().mesh = levelRoad [level];
		road.GetComponent<MeshCollider>().sharedMesh = levelRoad [level];
		fence.GetComponent<MeshFilter> ().mesh = levelFence [level];
		fence.GetComponent<MeshCollider>().sharedMesh = levelFence [level];
		edge.GetComponent<MeshFilter> ().mesh = levelEdge [level];
		edge.GetComponent<MeshCollider>().sharedMesh = levelEdge [level];
		env.GetComponent<MeshFilter> ().mesh = levelEnv [level];
		lines.GetComponent<MeshFilter> ().mesh = levelLines [level];
		Level_root.SetActive(true);
		shadowObject.SetActive(true);

		bool lapRace = true; 
		if (level == 0 || level == 1 || level == 2 || level == 3) {lapRace = true;}
		if (level == 4 || level == 5 || level == 6 || level == 7) {lapRace = false;}

		// Each scenery pair sets the fog and road ramps, rebuilds a 64x64 road texture with a
		// one-pixel white border around a solid fill, places spawn and start mark, picks the
		// minimap sprite and tints one palette block of the car.
		if (level == 0 || level == 4) 
		{
			materialFog.SetTexture ("_ColorRamp", imageLevel0);
			materialRoad2.SetTexture ("_MainTex", imageLevel0);
			float r = 0.41f; float g = 0.46f; float b = 0.41f;
			for (int y=0; y < 64; y++) {for (int x=0; x < 64; x++) {Color color = new Color(1, 1, 1); roadTexture.SetPixel(x, y, color);}}
			for (int y=1; y < 63; y++) {for (int x=1; x < 63; x++) {Color color = new Color(r, g, b); roadTexture.SetPixel(x, y, color);}}
			roadTexture.Apply ();
			materialRoad.SetTexture ("_MainTex", roadTexture);

			spawn.transform.position = new Vector3 (-59, 1, -17); 
			mark.transform.position = new Vector3 (-59, 0.015f, -17); 
			// The two directions differ by 180 degrees, e.g. 122 for the lap race and -58 for the
			// reverse level.
			if (lapRace) {spawn.transform.rotation = Quaternion.Euler(0, 122, 0); mark.transform.rotation = Quaternion.Euler(0, 122, 0);} 
			else {spawn.transform.rotation = Quaternion.Euler(0, -58, 0); mark.transform.rotation = Quaternion.Euler(0, -58, 0);}

			if (level == 0) {miniMap.GetComponent<Image> ().sprite = miniMap0;} 
			if (level == 4) {miniMap.GetComponent<Image> ().sprite = miniMap4;} 
			SetCarTextureColor (8, 0, 16, 8, 0.20392157f, 0.25098040f, 0.24313726f);
		} 
		if (level == 1 || level == 5) 
		{
			materialFog.SetTexture ("_ColorRamp", imageLevel1);
			materialRoad2.SetTexture ("_MainTex", imageLevel1);
			float r = 0.36f; float g = 0.47f; float b = 0.50f;
			for (int y=0; y < 64; y++) {for (int x=0; x < 64; x++) {Color color = new Color(1, 1, 1); roadTexture.SetPixel(x, y, color);}}
			for (int y=1; y < 63; y++) {for (int x=1; x < 63; x++) {Color color = new Color(r, g, b); roadTexture.SetPixel(x, y, color);}}
			roadTexture.Apply ();
			materialRoad.SetTexture ("_MainTex", roadTexture);

			spawn.transform.position = new Vector3 (11.5f, 1, 31.5f); 
			mark.transform.position = new Vector3 (11.5f, 0.015f, 31.5f); 
			if (lapRace == false) {spawn.transform.rotation = Quaternion.Euler(0, 64, 0); mark.transform.rotation = Quaternion.Euler(0, 64, 0);} 
			else {spawn.transform.rotation = Quaternion.Euler(0, -116, 0); mark.transform.rotation = Quaternion.Euler(0, -116, 0);}

			if (level == 1) {miniMap.GetComponent<Image> ().sprite = miniMap1;} 
			if (level == 5) {miniMap.GetComponent<Image> ().sprite = miniMap5;} 
			SetCarTextureColor (8, 0, 16, 8, 0.20784314f, 0.26666667f, 0.32941177f);
		} 
		if (level == 2 || level == 6) 
		{
			materialFog.SetTexture ("_ColorRamp", imageLevel2);
			materialRoad2.SetTexture ("_MainTex", imageLevel2);
			float r = 0.34509805f; float g = 0.43921570f; float b = 0.54901963f;
			for (int y=0; y < 64; y++) {for (int x=0; x < 64; x++) {Color color = new Color(1, 1, 1); roadTexture.SetPixel(x, y, color);}}
			for (int y=1; y < 63; y++) {for (int x=1; x < 63; x++) {Color color = new Color(r, g, b); roadTexture.SetPixel(x, y, color);}}
			roadTexture.Apply ();
			materialRoad.SetTexture ("_MainTex", roadTexture);

			spawn.transform.position = new Vector3 (71, 1, 25); 
			mark.transform.position = new Vector3 (71, 0.015f, 25); 
			if (lapRace) {spawn.transform.rotation = Quaternion.Euler(0, 67, 0); mark.transform.rotation = Quaternion.Euler(0, 67, 0);} 
			else {spawn.transform.rotation = Quaternion.Euler(0, -113, 0); mark.transform.rotation = Quaternion.Euler(0, -113, 0);}

			if (level == 2) {miniMap.GetComponent<Image> ().sprite = miniMap2;} 
			if (level == 6) {miniMap.GetComponent<Image> ().sprite = miniMap6;} 
			SetCarTextureColor (8, 0, 16, 8, 0.23137255f, 0.29803923f, 0.40000000f);
		} 
		if (level == 3 || level == 7) 
		{
			materialFog.SetTexture ("_ColorRamp", imageLevel3);
			materialRoad2.SetTexture ("_MainTex", imageLevel3);
			float r = 0.19f; float g = 0.37f; float b = 0.35f;
			for (int y=0; y < 64; y++) {for (int x=0; x < 64; x++) {Color color = new Color(1, 1, 1); roadTexture.SetPixel(x, y, color);}}
			for (int y=1; y < 63; y++) {for (int x=1; x < 63; x++) {Color color = new Color(r, g, b); roadTexture.SetPixel(x, y, color);}}
			roadTexture.Apply ();
			materialRoad.SetTexture ("_MainTex", roadTexture);

			spawn.transform.position = new Vector3 (36, 1, -13.5f); 
			mark.transform.position = new Vector3 (36, 0.015f, -13.5f); 
			if (lapRace == false) {spawn.transform.rotation = Quaternion.Euler(0, -45.5f, 0); mark.transform.rotation = Quaternion.Euler(0, -45.5f, 0);} 
			else {spawn.transform.rotation = Quaternion.Euler(0, 134.5f, 0); mark.transform.rotation = Quaternion.Euler(0, 134.5f, 0);}

			if (level == 3) {miniMap.GetComponent<Image> ().sprite = miniMap3;} 
			if (level == 7) {miniMap.GetComponent<Image> ().sprite = miniMap7;} 
			SetCarTextureColor (8, 0, 16, 8, 0.05882353f, 0.13725490f, 0.13725490f);
		}

		// Lap races show the start mark and lap counter; time trials hide them and show the bonus
		// pickup.
		if (levelMode [level] == 0) 
		{
			mark.SetActive(true);
			textInGameLap0.color = new Color(1, 1, 1, 1);
			textInGameLap.color = new Color(1, 1, 1, 1);
			bonusTimeTrial.SetActive(false);
		} 
		else 
		{
			mark.SetActive(false);
			textInGameLap0.color = new Color(1, 1, 1, 0);
			textInGameLap.color = new Color(1, 1, 1, 0);
			bonusTimeTrial.SetActive(true);
			bonusTime = 0; 
		}
			
		// The checkpoint set is moved and turned with the spawn, so its gates line up with the
		// start of every level.
		carInMenu.transform.position = spawn.transform.position;
		carInMenu.transform.rotation = spawn.transform.rotation;
		checkPoints.transform.position = spawn.transform.position;
		checkPoints.transform.rotation = spawn.transform.rotation;

		changeCameraStatus ("gameStart");

		// Physics turns on only now that the car stands on the spawn.
		carInMenu.GetComponent<Rigidbody>().isKinematic = false;
		carInMenu.GetComponent<Rigidbody>().WakeUp();

		if (levelMode [level] == 0) {bonusTimeTrial.SetActive (false); dotBonus.SetActive (false);}
		// Time trials restart pickups from index 0, place the first one and reset its spin.
		if (levelMode [level] == 1) {bonusTime = 0; bonusIndex = 0; bonusTimeTrial.SetActive (true); dotBonus.SetActive (true); bonusTranslate ();
			trialRot.tempTime = 0;}
		textInGameLap.text = "1/" + levelLaps [level].ToString (); 

		// Lap counting starts from gate 0 with no gates passed.
		prevCheckPoint = 0;
		curCheckPoint = 0;

		audios [0].Stop ();
		audios [0].clip = audioBackground1;
		if (musicOn) {audios [0].Play ();}
		if (soundOn) {carAudios [0].mute = false;}

		// Input stays off during the countdown; timerGEnd(0) turns it on and starts the race
		// clock.
		carUIController.ActiveInput(false);

		timerGStart (0);
		// The race clock is cleared here and only starts after the countdown.
		timerG [1] = false; timerGCurTime [1] = 0; 
		ShowPanel(5);
		// Pausing is unavailable during the countdown; timerGStart(1) shows the button again.
		pauseButton.SetActive(false);

		// Places the minimap dot at once, using the same mapping as Update, before the race clock
		// starts moving it.
		float mapX = carInMenu.transform.position.x * -1 / 50 * 175 / 2.5f;
		float mapY = carInMenu.transform.position.z * -1 / 50 * 105 / 1.5f;
		dot.transform.localPosition = new Vector3 (dot.transform.parent.parent.GetComponent<RectTransform>().rect.width - 205 + mapX, -285 + mapY, 0);

		// Drops up to eight touch pointers so no touches carry over from the menu.
		for (int i = 0; i < 8; i++) {multiTouchUI.DeletePointer(i);}

		edgeScoreInGame = 0;
		edgeScoreInGameTemp = 0;
		driftScoreInGame = 0;
		driftScoreInGameTemp = 0;
		isDrift = false;
		insideEdge = false;
		textDriftScoreInGame.text = localiz[curLanguage, 42] + driftScoreInGame.ToString("n0");
		textEdgeScoreInGame.text = localiz[curLanguage, 43] + edgeScoreInGame.ToString("n0");
		textPointsEdgeClear.text = String.Empty;
		textPointsEdgeClear.transform.GetChild (0).GetComponent<Image> ().color = new Color (1, 1, 1, 0);
		textPlusEdgeScore.transform.GetChild(0).GetComponent<RectTransform>().localScale = new Vector3 (0, 0, 1);
		textPointsDriftClear.text = String.Empty;
		textPlusTimeTrial.text = String.Empty;

		// Stopping and then playing restarts the rear-wheel smoke from a clean state.
		Wheel_BL.transform.GetChild(0).GetComponent<Smoke>().stopParticles();
		Wheel_BR.transform.GetChild(0).GetComponent<Smoke>().stopParticles();
		Wheel_BL.transform.GetChild(0).GetComponent<Smoke>().playParticles();
		Wheel_BR.transform.GetChild(0).GetComponent<Smoke>().playParticles();
	} 

	/// <summary>
	/// Freezes the race: saves the car's velocities before making it kinematic, stops timers 1, 3
	/// and 4 without clearing their elapsed times, and ends the final-lap message.
	/// </summary>
	public void gamePause()
	{
		Camera.main.GetComponent<Fog>().enabled = false;
		secondCamera.SetActive(false);
		BodyInMenu.layer = 0;
		WheelFR.layer = 0;
		WheelFL.layer = 0;
		WheelBR.layer = 0;
		WheelBL.layer = 0;
		saveVelocity = carInMenu.GetComponent<Rigidbody> ().velocity;
		saveAngularVelocity = carInMenu.GetComponent<Rigidbody> ().angularVelocity;
		carInMenu.GetComponent<Rigidbody>().isKinematic = true;
		shadowObject.SetActive(false);

		changeCameraStatus ("freeze");

		audios [0].Stop ();
		carAudios [0].mute = true;
		carUIController.ActiveInput(false);
		timerG[1] = false;
		timerG[3] = false;
		timerG[4] = false;
		timerGEnd (7);
		ShowPanel(6);

		Wheel_BL.transform.GetChild(0).GetComponent<Smoke>().pauseParticles();
		Wheel_BR.transform.GetChild(0).GetComponent<Smoke>().pauseParticles();
	}
	/// <summary>
	/// Reverses gamePause: velocities are restored after physics is back on, timer 3 resumes only
	/// if a drift was running, and timer 4 only if the fence penalty had not expired.
	/// </summary>
	public void gameContinue()
	{
		Camera.main.GetComponent<Fog>().enabled = true;
		secondCamera.SetActive(true);
		BodyInMenu.layer = 9;
		WheelFR.layer = 9;
		WheelFL.layer = 9;
		WheelBR.layer = 9;
		WheelBL.layer = 9;
		carInMenu.GetComponent<Rigidbody>().isKinematic = false;
		carInMenu.GetComponent<Rigidbody> ().velocity = saveVelocity;
		carInMenu.GetComponent<Rigidbody> ().angularVelocity = saveAngularVelocity;
		carInMenu.GetComponent<Rigidbody>().WakeUp();

		changeCameraStatus ("follow");

		shadowObject.SetActive(true);
		if (musicOn) {audios [0].Play ();}
		if (soundOn) {carAudios [0].mute = false;}
		carUIController.ActiveInput(true);

		timerG[1] = true;
		if (isDrift == true) {timerG[3] = true;}
		if (timerGCurTime [4] < timerGTargetTime [4]) {timerG[4] = true;}
		ShowPanel(5);

		Wheel_BL.transform.GetChild(0).GetComponent<Smoke>().playParticles();
		Wheel_BR.transform.GetChild(0).GetComponent<Smoke>().playParticles();
	}

	/// <summary>
	/// Reached through timerGEnd(2), two seconds after the race clock ends; tears down the level,
	/// opens the finish page and scores the run.
	/// </summary>
	public void gameFinish()
	{
		Camera.main.GetComponent<Fog>().enabled = false;
		secondCamera.SetActive(false);
		BodyInMenu.layer = 0;
		WheelFR.layer = 0;
		WheelFL.layer = 0;
		WheelBR.layer = 0;
		WheelBL.layer = 0;
		Level_root.SetActive(false);
		Wheel_FR.transform.parent.gameObject.SetActive(false);
		carInMenu.GetComponent<Rigidbody>().isKinematic = true; 
		carInMenu.transform.rotation = Quaternion.Euler (0, 0, 0);
		changeCameraStatus ("menu");
		shadowObject.SetActive(false);

		audios [0].Stop ();
		carAudios [0].mute = true;
		carUIController.ActiveInput(false);

		timerG[1] = false; 
		ShowPanel(7);
		countFinishScore ();

		Wheel_BL.transform.GetChild(0).GetComponent<Smoke>().stopParticles();
		Wheel_BR.transform.GetChild(0).GetComponent<Smoke>().stopParticles();
	}
	/// <summary>
	/// Ends a race without scoring: same teardown as gameFinish, but menu music comes back and the
	/// garage opens.
	/// </summary>
	public void gameStop () 
	{
		Camera.main.GetComponent<Fog>().enabled = false;
		secondCamera.SetActive(false);
		BodyInMenu.layer = 0;
		WheelFR.layer = 0;
		WheelFL.layer = 0;
		WheelBR.layer = 0;
		WheelBL.layer = 0;
		Level_root.SetActive(false);
		Wheel_FR.transform.parent.gameObject.SetActive(false);
		carInMenu.GetComponent<Rigidbody>().isKinematic = true; 
		carInMenu.transform.rotation = Quaternion.Euler (0, 0, 0);
		changeCameraStatus ("menu");
		shadowObject.SetActive(false);

		audios [0].Stop ();
		audios [0].clip = audioBackground0;
		if (musicOn) {audios [0].Play ();}
		carAudios [0].mute = true;
		carUIController.ActiveInput(false);

		timerG[1] = false;
		ShowPanel(0);
		Wheel_BL.transform.GetChild(0).GetComponent<Smoke>().stopParticles();
		Wheel_BR.transform.GetChild(0).GetComponent<Smoke>().stopParticles();
	}

	/// <summary>
	/// Gates 0, 1 and 2 crossed in order count +1 each and in reverse order -1. Example with 2
	/// laps: gates 1, 2, 0 bring the count to 3, newLaps becomes 2, which equals the lap total, so
	/// the final-lap message starts; another 1, 2, 0 reaches 6 and 6 / 3 == 2 ends the race.
	/// </summary>
	public void checkPoint(string val) 
	{
		if (val == "checkPoint0") 
		{
			// Lap number before this crossing, to spot the moment a new lap begins.
			int oldLaps = curCheckPoint / 3 + 1; 
			if (prevCheckPoint == 2) {curCheckPoint += 1;}
			if (prevCheckPoint == 1) {curCheckPoint -= 1;}
			// A full lap driven backwards from the start ends at -3 and is reset to 0, so the lap
			// counter never shows lap 0 or below.
			if (curCheckPoint == -3) {curCheckPoint = 0;}
			prevCheckPoint = 0;
			int newLaps = curCheckPoint / 3 + 1; 

			// The final-lap message appears only for races of more than one lap, and only on the
			// crossing that raises the lap number to the last lap.
			if (levelLaps [level] > 1 && newLaps > oldLaps && levelLaps [level] == newLaps) 
			{
				timerGStart (7);
			}

			// Finishing: the camera switches to look mode, input stops, and ending timer 1 chains
			// to the two-second timer 2 and then gameFinish.
			if (curCheckPoint / 3 == levelLaps [level]) 
			{
				changeCameraStatus ("look");
				carUIController.ActiveInput (false);
				timerGEnd (1);
				timerGEnd (3);
			} 
			else 
			{textInGameLap.text = (curCheckPoint / 3 + 1).ToString() + "/" + levelLaps [level].ToString ();}
		}

		if (val == "checkPoint1") 
		{
			if (prevCheckPoint == 0) {curCheckPoint += 1;} 
			if (prevCheckPoint == 2) {curCheckPoint -= 1;}
			prevCheckPoint = 1;
		}
		if (val == "checkPoint2") 
		{
			if (prevCheckPoint == 1) {curCheckPoint += 1;} 
			if (prevCheckPoint == 0) {curCheckPoint -= 1;}
			prevCheckPoint = 2;
		}
	}

	/// <summary>
	/// Car renderers are visible in menu and game status and hidden in pause and hidden status.
	/// </summary>
	private void changeCarStatus(string val)
	{
		carStatus = val;
		if (carStatus == "menu" || carStatus == "game") 
		{
			BodyInMenu.GetComponent<Renderer> ().enabled = true;
			WheelFR.GetComponent<Renderer> ().enabled = true;
			WheelFL.GetComponent<Renderer> ().enabled = true;
			WheelBR.GetComponent<Renderer> ().enabled = true;
			WheelBL.GetComponent<Renderer> ().enabled = true;
		}
		if (carStatus == "hidden" || carStatus == "pause") 
		{
			BodyInMenu.GetComponent<Renderer> ().enabled = false;
			WheelFR.GetComponent<Renderer> ().enabled = false;
			WheelFL.GetComponent<Renderer> ().enabled = false;
			WheelBR.GetComponent<Renderer> ().enabled = false;
			WheelBL.GetComponent<Renderer> ().enabled = false;
		}
	}

	/// <summary>
	/// Sets CameraController.status; menu also puts the camera at a fixed showroom pose, and
	/// gameStart snaps it onto the spawn before it starts following.
	/// </summary>
	public void changeCameraStatus(string status) 
	{
		if (status == "menu") 
		{
			Camera.main.transform.position = new Vector3 (0, 2.7f, -6f);
			Camera.main.transform.rotation = Quaternion.Euler (20, 0, 0);
			Camera.main.GetComponent<CameraController>().status = "menu";
		} 
		if (status == "gameStart")
		{
			Camera.main.transform.position = spawn.transform.position;
			Camera.main.transform.rotation = spawn.transform.rotation;
			Camera.main.GetComponent<CameraController>().status = "follow";
		}
		if (status == "freeze") {Camera.main.GetComponent<CameraController>().status = "freeze";}
		// Look mode also hides the bonus pickup and its minimap dot.
		if (status == "look") 
		{
			Camera.main.GetComponent<CameraController>().status = "look";
			bonusTimeTrial.SetActive(false);
			dotBonus.SetActive(false);
		}
		if (status == "follow") {Camera.main.GetComponent<CameraController>().status = "follow";}
	}

	/// <summary>
	/// Measures the angle on the ground plane between the car's facing (reversed when direction is
	/// -1) and its velocity; e.g. with val 10, sliding more than 10 degrees at a speed above 10
	/// counts as drifting.
	/// </summary>
	public bool checkDrifting(float val)
	{
		Vector3 carForward;
		if (carController.direction == -1) {carForward = -carInMenu.transform.forward;} 
		else {carForward = carInMenu.transform.forward;}
		carForward.y = 0;
		Vector3 carVelocity = carInMenu.GetComponent<Rigidbody> ().velocity;
		carVelocity.y = 0;
		float angle = Vector3.Angle(carForward, carVelocity);

		if (angle > val && carController.speed > 10) {return true;}

		return false;
	}

	/// <summary>
	/// Activates every panel for a moment so FindObjectsOfType, which skips inactive objects,
	/// reaches the Localization labels on hidden pages, then restores each panel's earlier state
	/// and rewrites texts built in code.
	/// </summary>
	private void changeLocalization (int val) 
	{
		curLanguage = val;
		bool[] panelStatus = new bool[panel.Length]; 

		for (int i = 0; i < panel.Length; i++) {if (panel [i].activeSelf) {panelStatus [i] = true;} else {panelStatus[i] = false;} panel [i].SetActive (true);}

		Localization[] labels = FindObjectsOfType<Localization>(); 

		for (int i = 0; i < labels.Length; i++) 
		{
			labels [i].changeText (localiz [curLanguage, labels [i].element]);
		}

		for (int i = 0; i < panel.Length; i++) {if (panelStatus [i]) {panel [i].SetActive (true);} else {panel [i].SetActive (false);}}

		if (panel [2].activeSelf || panel [3].activeSelf) 
		{
			textLevelLength1.text = localiz[curLanguage, 30] + levelLength [level];
			textLevelLength2.text = localiz[curLanguage, 30] + levelLength [level];
			textLevelLaps1.text = localiz[curLanguage, 31] + levelLaps [level];
			textLevelLaps2.text = localiz[curLanguage, 31] + levelLaps [level];
			textLevelBestScore.text = localiz[curLanguage, 32] + levelBestScore [level];
		}

		if (panel [9].activeSelf) 
		{
			if (musicOn == true) {textMusic.text = localiz[curLanguage, 23];} else {textMusic.text = localiz[curLanguage, 24];}
			if (soundOn == true) {textSound.text = localiz[curLanguage, 23];} else {textSound.text = localiz[curLanguage, 24];}
			if (graphicsOn == true) {textGraphics.text = localiz[curLanguage, 26];} else {textGraphics.text = localiz[curLanguage, 25];}
		}
	}

	/// <summary>
	/// Opens the store page for the package id in buttonRateUsURL.
	/// </summary>
	public void openURL() {Application.OpenURL ("market://details?id=" + buttonRateUsURL);}


//save-load

	public void SaveFile() 
	{
		// Writes language, coins, settings, selection, colors, unlocks and best scores as one
		// GameData object with BinaryFormatter to a single file under persistentDataPath.
		string path = Application.persistentDataPath + "/gd.dnr";
		FileStream file;

		if (File.Exists(path)) {file = File.OpenWrite(path);} 
		else {file = File.Create(path);}

		GameData data = new GameData (curLanguage, totalCoins, musicOn, soundOn, graphicsOn, car, level, carBodyColor, carWheelColor, carUnlocked, 
			levelUnlocked, levelBestScore);

		BinaryFormatter binary = new BinaryFormatter ();
		binary.Serialize (file, data);
		file.Close ();
	}

	/// <summary>
	/// With no save file, writes the current defaults and keeps them. Otherwise every saved field
	/// replaces the current one, including the per-car and per-level arrays, so the saved arrays'
	/// lengths take over from the Inspector's.
	/// </summary>
	public void LoadFile() 
	{
		string path = Application.persistentDataPath + "/gd.dnr";
		FileStream file;

		if (File.Exists (path)) 
		{
			file = File.OpenRead (path);
		}
		else
		{
			SaveFile ();
			return;
		}

		BinaryFormatter binary = new BinaryFormatter ();
		GameData data = (GameData)binary.Deserialize (file);
		file.Close ();

		curLanguage = data.GDcurLanguage;
		totalCoins = data.GDtotalCoins;
		musicOn = data.GDmusicOn;
		soundOn = data.GDsoundOn;
		graphicsOn = data.GDgraphicsOn; 
		car = data.GDcar; 
		level = data.GDlevel; 
		carBodyColor = data.GDcarBodyColor;
		carWheelColor = data.GDcarWheelColor; 
		carUnlocked = data.GDcarUnlocked;
		levelUnlocked = data.GDlevelUnlocked;
		levelBestScore = data.GDlevelBestScore;
	}

	/// <summary>
	/// Restarts a slot from zero and runs its start actions; calling it while it runs just resets
	/// the elapsed time, which is how countInGameScore keeps the drift hold alive frame after
	/// frame.
	/// </summary>
	public void timerGStart(int val) 
	{
		timerGCurTime [val] = 0; 
		timerG [val] = true; 

		if (val == 0 && soundOn) {audios [3].Play ();}
		if (val == 1) {pauseButton.SetActive(true);}
		// A fence hit ends any drift hold at once.
		if (val == 4) {timerGEnd (3);} 
		if (val == 5) 
		{
			Color temp = textPointsEdgeClear.color; temp.a = 1; textPointsEdgeClear.color = temp; 
			textPointsEdgeClear.transform.localPosition = new Vector3 (textPointsEdgeClear.transform.parent.parent.GetComponent<RectTransform>().rect.width - 175f, -230, 0);
			textPointsEdgeClear.transform.GetChild (0).GetComponent<Image> ().color = temp;  
		}
		if (val == 6) 
		{
			Color temp = textPointsDriftClear.color; temp.a = 1; textPointsDriftClear.color = temp; 
			textPointsDriftClear.transform.localPosition = new Vector3 (680, -230, 0);
		}
		// The store button shows the loading text until an ad is loaded, then the free label.
		if (val == 8) {textStoreButton0.text = localiz[curLanguage, 44]; if (rewardBasedVideo.IsLoaded()) {textStoreButton0.text = localiz[curLanguage, 17];}}
		// The finish-page ad button is visible only while an ad is loaded.
		if (val == 9) {btnAdOnFinish.SetActive(false); if (rewardBasedVideo.IsLoaded()) {btnAdOnFinish.SetActive(true);}}
		if (val == 10) 
		{
			Color temp = textPlusTimeTrial.color; temp.a = 1; textPlusTimeTrial.color = temp; 
			textPlusTimeTrial.text = "+10''";
			textPlusTimeTrial.transform.localPosition = new Vector3 (textPlusTimeTrial.transform.parent.parent.GetComponent<RectTransform>().rect.width / 2, -230, 0);
		}
	}

	/// <summary>
	/// Stops a slot and runs its end actions, which chain the race phases: 0 enables input and
	/// starts the race clock, 1 clears the drift and starts the finish delay, and 2 calls
	/// gameFinish.
	/// </summary>
	public void timerGEnd(int val) 
	{
		timerG [val] = false; 
		if (val == 0) {carUIController.ActiveInput(true); timerGStart(1);}
		if (val == 1) {timerGEnd (3); timerGStart (2); pauseButton.SetActive(false);}
		if (val == 2) {gameFinish (); }
		if (val == 3) {isDrift = false;}
		// Parks the fence slot past its target so gameContinue reads it as expired.
		if (val == 4) {timerGCurTime [4] = timerGTargetTime [4] + 1;}
		if (val == 5) 
		{
			Color temp = textPointsEdgeClear.color; temp.a = 0; textPointsEdgeClear.color = temp;
			textPointsEdgeClear.text = string.Empty;
			textPointsEdgeClear.transform.GetChild (0).GetComponent<Image> ().color = temp;  
		}
		if (val == 6) 
		{
			Color temp = textPointsDriftClear.color; temp.a = 0; textPointsDriftClear.color = temp;
			textPointsDriftClear.text = string.Empty;
		}
		if (val == 10) 
		{
			Color temp = textPlusTimeTrial.color; temp.a = 0; textPlusTimeTrial.color = temp;
			textPlusTimeTrial.text = string.Empty;
		}
	} 

	/// <summary>
	/// Runs every frame while the race HUD is up. Without a fence penalty, drifting by more than 10
	/// degrees restarts timer 3 and speed below 10 ends it. During the penalty, any running streak
	/// is shown in red and dropped without banking.
	/// </summary>
	public void countInGameScore() 
	{
		if (timerG [4] == false) 
		{
			if (checkDrifting (10f)) {timerGStart (3); isDrift = true;}
			if (carController.speed < 10) {timerGEnd (3);}
		}
		else 
		{
			// Lost streak: the red pop-up shows what the streak would have been worth, but
			// driftScoreInGame is not raised.
			if (driftScoreInGameTemp >= 1) 
			{
				Color temp = textPointsDriftClear.color; temp.r = 0.7254902f; temp.g = 0.09803922f; temp.b = 0.2549020f; textPointsDriftClear.color = temp; 

				// Multiplier is 1 plus whole thousands of streak points, capped at 10; e.g. 2,500
				// points give x3.
				int val = Mathf.FloorToInt(driftScoreInGameTemp / 1000);
				if (val > 9) {val = 9;}
				textPointsDriftClear.text = ((driftScoreInGameTemp * (val + 1))).ToString("n0"); 

				timerGStart (6);
			} 

			driftScoreInGameTemp = 0;
		}
		// Once the race clock has ended, no drift streak can keep running.
		if (timerG [2] == true) {isDrift = false;}

		if (isDrift == true) 
		{
			// Streaks build at 100 points per second before the multiplier.
			driftScoreInGameTemp += Time.deltaTime * 100; 

			textPlusDriftScore.text = (driftScoreInGameTemp).ToString("n0");

			int val = Mathf.FloorToInt (driftScoreInGameTemp / 1000);
			if (val >= 1) 
			{
				if (val > 9) {val = 9;}
				textPlusDriftMultiplier.text = "x " + (val + 1).ToString (); 
			} 
			else {textPlusDriftMultiplier.text = string.Empty;}
		} 
		else 
		{
			// A streak banks its points times the multiplier when it ends; e.g. 1,500 points bank
			// 3,000 and show "+3,000" in white.
			if (driftScoreInGameTemp >= 1) 
			{
				int val = Mathf.FloorToInt (driftScoreInGameTemp / 1000);
				if (val > 9) {val = 9;}
				driftScoreInGame += driftScoreInGameTemp * (val + 1); 
				Color temp = textPointsDriftClear.color; temp.r = 1; temp.g = 1; temp.b = 1; textPointsDriftClear.color = temp; 
				textPointsDriftClear.text = "+" + ((driftScoreInGameTemp * (val + 1))).ToString("n0"); 
				driftScoreInGameTemp = 0; 
				timerGStart (6);
			}

			textPlusDriftScore.text = string.Empty;
			textPlusDriftMultiplier.text = string.Empty;
		}

		textDriftScoreInGame.text = localiz[curLanguage, 42] + driftScoreInGame.ToString("n0");

		if (isDrift == true && insideEdge == true) 
		{
			// Edge points build at 80 per second and are never multiplied.
			edgeScoreInGameTemp += Time.deltaTime * 80;
			textPlusEdgeScore.text = "+" + edgeScoreInGameTemp.ToString ("n0");
			textPlusEdgeScore.transform.GetChild (0).GetComponent<RectTransform>().localScale = new Vector3 (1, 1, 1);
		}
		else 
		{
			if (edgeScoreInGameTemp >= 1) 
			{
				edgeScoreInGame += edgeScoreInGameTemp; 
				textPointsEdgeClear.text = "+" + edgeScoreInGameTemp.ToString("n0"); 
				edgeScoreInGameTemp = 0; 
				timerGStart (5);
			}

			textPlusEdgeScore.text = string.Empty; 
			textPlusEdgeScore.transform.GetChild (0).GetComponent<RectTransform>().localScale = new Vector3 (0, 0, 1);
		}
		// The edge total on the HUD includes the contact still in progress.
		textEdgeScoreInGame.text = localiz[curLanguage, 43] + (edgeScoreInGame + edgeScoreInGameTemp).ToString("n0");
	}

	/// <summary>
	/// Lap races score time as (length * laps / 10 - seconds) * 100; e.g. length 100, 3 laps and 25
	/// s give (30 - 25) * 100 = 500. Time trials score 100 per bonus second. Drift points are
	/// added, edge points are not, and a negative total becomes 0.
	/// </summary>
	public void countFinishScore() 
	{
		textCoinsFinish.text = 0.ToString("n0");

		float timeScore = 0;
		if (levelMode [level] == 0) 
		{
			timeScore = ((levelLength [level] * levelLaps [level] / 10f) - timerGCurTime[1]) * 100;
		}
		else 
		{
			timeScore = bonusTime * 100;
		}

		textTimeScoreFinish.text = Mathf.FloorToInt(timeScore).ToString("n0");
		textDriftScoreFinish.text = Mathf.FloorToInt(driftScoreInGame).ToString("n0");
		textEdgeScoreFinish.text = Mathf.FloorToInt(edgeScoreInGame).ToString("n0");

		float totalScore = timeScore + driftScoreInGame; 

		if (totalScore < 0) 
		{
			totalScore = 0;
		} 
		textTotalScoreFinish.text = Mathf.FloorToInt(totalScore).ToString("n0");

		textNewBestScoreFinish.enabled = false;
		if (totalScore > levelBestScore [level]) 
		{
			levelBestScore [level] = Mathf.FloorToInt(totalScore);
			textNewBestScoreFinish.enabled = true;
			SaveFile ();
		}

		// Coins are a tenth of the total plus the edge points; e.g. a total of 4,000 and 150 edge
		// points pay 550.
		float scoreCoins = 0;
		if (totalScore > 0) {scoreCoins = totalScore / 10;}
		getMoneyOnFinish(Mathf.FloorToInt(edgeScoreInGame + scoreCoins));
	}

	/// <summary>
	/// Starts the fence penalty, which ends any drift and drops the running streak while it lasts.
	/// </summary>
	public void CollideWithFence() 
	{
		timerGStart (4);

	}

	/// <summary>
	/// Loads the next rewarded video; the result arrives through the handlers wired in Start.
	/// </summary>
	private void RequestRewardBasedVideo()
	{
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		AdRequest request = new AdRequest.Builder().Build();
		this.rewardBasedVideo.LoadAd(request, adUnitId);
	}


	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args) 
	{
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args) 
	{
		// Music stops while the video plays.
		if (musicOn) {audios [0].Stop ();}
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		// Music comes back unless the pause or finish page is showing.
		if (musicOn && panel [6].activeSelf == false && panel [7].activeSelf == false) {audios [0].Play ();} 
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		// Each completed video pays 10,000 coins through getMoney, subject to its cap.
		getMoney(10000);
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
	}

	/// <summary>
	/// Shows an ad only if one is loaded, and requests the next one either way.
	/// </summary>
	public void UserOptToWatchAd()
	{
		if (this.rewardBasedVideo.IsLoaded()) 
		{
			this.rewardBasedVideo.Show();
		}
		RequestRewardBasedVideo (); 
	}

	/// <summary>
	/// Sets the labels of the three purchase buttons from text supplied by the caller.
	/// </summary>
	public void buttonsTextIAP(string label0, string label1, string label2)
	{
		textButtonIAP0.text = label0;
		textButtonIAP1.text = label1;
		textButtonIAP2.text = label2;
	}

	/// <summary>
	/// Moves the time-trial pickup to the spot for bonusIndex on levels 4-7, where five spots per
	/// level serve ten pickups. At 10 the pickup and its minimap dot are hidden, and the dot uses
	/// the same -1.4 px per unit mapping as the car's dot.
	/// </summary>
	public void bonusTranslate()
	{
		if (level == 4) 
		{
			if (bonusIndex == 0 || bonusIndex == 5) {bonusTimeTrial.transform.position = new Vector3(-89, 1, 69);}
			if (bonusIndex == 1 || bonusIndex == 6) {bonusTimeTrial.transform.position = new Vector3(-9, 1, 15);}
			if (bonusIndex == 2 || bonusIndex == 7) {bonusTimeTrial.transform.position = new Vector3(13, 1, 39);}
			if (bonusIndex == 3 || bonusIndex == 8) {bonusTimeTrial.transform.position = new Vector3(114, 1, -6);}
			if (bonusIndex == 4 || bonusIndex == 9) {bonusTimeTrial.transform.position = new Vector3(-10, 1, -48);}
		}
		if (level == 5) 
		{
			if (bonusIndex == 0 || bonusIndex == 5) {bonusTimeTrial.transform.position = new Vector3(116, 1, 42);}
			if (bonusIndex == 1 || bonusIndex == 6) {bonusTimeTrial.transform.position = new Vector3(76, 1, -22);}
			if (bonusIndex == 2 || bonusIndex == 7) {bonusTimeTrial.transform.position = new Vector3(-11, 1, -39);}
			if (bonusIndex == 3 || bonusIndex == 8) {bonusTimeTrial.transform.position = new Vector3(-101, 1, -2);}
			if (bonusIndex == 4 || bonusIndex == 9) {bonusTimeTrial.transform.position = new Vector3(-13, 1, 19);}
		}
		if (level == 6) 
		{
			if (bonusIndex == 0 || bonusIndex == 5) {bonusTimeTrial.transform.position = new Vector3(16, 1, -51);}
			if (bonusIndex == 1 || bonusIndex == 6) {bonusTimeTrial.transform.position = new Vector3(-75, 1, -41);}
			if (bonusIndex == 2 || bonusIndex == 7) {bonusTimeTrial.transform.position = new Vector3(-57, 1, 27);}
			if (bonusIndex == 3 || bonusIndex == 8) {bonusTimeTrial.transform.position = new Vector3(43, 1, 70);}
			if (bonusIndex == 4 || bonusIndex == 9) {bonusTimeTrial.transform.position = new Vector3(82, 1, 30);}
		}
		if (level == 7) 
		{
			if (bonusIndex == 0 || bonusIndex == 5) {bonusTimeTrial.transform.position = new Vector3(-23, 1, 25);}
			if (bonusIndex == 1 || bonusIndex == 6) {bonusTimeTrial.transform.position = new Vector3(-51, 1, -70);}
			if (bonusIndex == 2 || bonusIndex == 7) {bonusTimeTrial.transform.position = new Vector3(-95, 1, 21);}
			if (bonusIndex == 3 || bonusIndex == 8) {bonusTimeTrial.transform.position = new Vector3(24, 1, 62);}
			if (bonusIndex == 4 || bonusIndex == 9) {bonusTimeTrial.transform.position = new Vector3(110, 1, -42);}
		}

		// The dot position below is still computed after hiding, from the pickup's last spot.
		if (bonusIndex >= 10) {bonusTimeTrial.SetActive(false); dotBonus.SetActive (false);}

		float mapX = bonusTimeTrial.transform.position.x * -1 / 50 * 175 / 2.5f;
		float mapY = bonusTimeTrial.transform.position.z * -1 / 50 * 105 / 1.5f;
		dotBonus.transform.localPosition = new Vector3 (dotBonus.transform.parent.parent.GetComponent<RectTransform>().rect.width - 205 + mapX, -285 + mapY, 0);
	}
}
