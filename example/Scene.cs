/*
 * Builds the game's single scene in code and starts it. Load first empties the engine and fixes
 * the culture. It then creates the manager object with Main and CarUIController, the cameras, the
 * car and its mirror copy, the track, the per-car and per-level data, and two canvases with
 * thirteen panels. Along the way it fills every field the game's scripts read from these objects.
 * Objects the game reveals later are created inactive. The last step runs one engine frame, so
 * scripts on active objects get Awake and Start before Load returns.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the game's one scene, built in code as Unity's scene file would hold it, every
/// inspector field filled. Art is a blank placeholder.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The Main built by the most recent Load. Host.Show reads its panels from here, so it is only
    /// valid after Load.
    /// </summary>
    public static Main main;

    /// <summary>
    /// Creates the object with the given components already on it and parents it when a parent is
    /// given; a null parent leaves it at the root.
    /// </summary>
    private static GameObject Obj(GameObject parent, string name, params Type[] types)
    {
        GameObject gameObject = new GameObject(name, types);
        if (parent != null)
            gameObject.transform.parent = parent.transform;
        return gameObject;
    }

    /// <summary>
    /// Puts RectTransform ahead of the given types, so every UI object is built with one.
    /// </summary>
    private static GameObject Ui(GameObject parent, string name, params Type[] types)
    {
        Type[] all = new Type[types.Length + 1];
        all[0] = typeof(RectTransform);
        types.CopyTo(all, 1);
        return Obj(parent, name, all);
    }

    /// <summary>
    /// With an element of 0 or more, also adds a Localization carrying that element number. At the
    /// default of -1, no Localization is added.
    /// </summary>
    private static Text Label(GameObject parent, string name, int element = -1)
    {
        GameObject label = Ui(parent, name, typeof(Text));
        if (element >= 0)
            label.AddComponent<Localization>().element = element;
        return label.GetComponent<Text>();
    }

    private static Image Picture(GameObject parent, string name)
    {
        return Ui(parent, name, typeof(Image)).GetComponent<Image>();
    }

    /// <summary>
    /// Makes count new objects named by index: Blank&lt;Mesh&gt;("carMesh", 3) gives carMesh0,
    /// carMesh1 and carMesh2.
    /// </summary>
    private static T[] Blank<T>(string name, int count) where T : UnityEngine.Object, new()
    {
        T[] items = new T[count];
        for (int i = 0; i < count; i++)
            items[i] = new T { name = name + i };
        return items;
    }

    /// <summary>
    /// Empties the world, builds the scene anew and runs its first frame, in which the game starts.
    /// </summary>
    public static void Load()
    {
        // Makes number formatting and parsing independent of the machine, for this thread and for
        // threads started later, so "1.5" is never read or written as "1,5".
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Destroys whatever a previous Load built and clears scripts, coroutines and time, so
        // repeated loads start from frame 0.
        EngineLoop.Reset();

        GameObject manager = new GameObject("SceneManager");
        for (int i = 0; i < 5; i++)
            manager.AddComponent<AudioSource>();
        // Main is stored in the static field before any other object exists, so later steps and
        // Host can reach it.
        Main m = main = manager.AddComponent<Main>();
        CarUIController carUI = manager.AddComponent<CarUIController>();

        GameObject cameraObject = new GameObject("Main Camera", typeof(Camera));
        // The MainCamera tag makes this the engine's main camera. Only the main camera's enabled,
        // started scripts receive OnRenderImage, so Fog gets that call only once it is enabled.
        cameraObject.tag = "MainCamera";
        m.materialFog = new Material { name = "materialFog" };
        cameraObject.AddComponent<Fog>().material = m.materialFog;
        cameraObject.GetComponent<Fog>().enabled = false;
        CameraController cameraController = cameraObject.AddComponent<CameraController>();
        m.secondCamera = new GameObject("secondCamera", typeof(Camera));
        m.secondCamera.SetActive(false);

        // The car: body, visible wheels, wheel colliders (inactive in the garage) and centre of mass.
        GameObject car = m.carInMenu = new GameObject("Car", typeof(AudioSource));
        car.GetComponent<AudioSource>().mute = true;
        Rigidbody body = car.AddComponent<Rigidbody>();
        body.mass = 1000;
        // Kinematic, so physics does not move the car while it stands in the garage.
        body.isKinematic = true;
        CarController carController = car.AddComponent<CarController>();
        carController._carType = CarController.CarTypes.RWD;
        carController.engineRunning = true;
        carController.carEngineIdle = new AudioClip { name = "carEngineIdle" };
        // The centre of mass hangs 0.3 above the car's origin, as a child that moves with the
        // body.
        carController.COM = Obj(car, "COM").transform;
        carController.COM.localPosition = new Vector3(0, 0.3f, 0);
        // The camera follows the car's root transform, not its body mesh.
        cameraController.target = car.transform;

        // The tag and both scripts go on the body mesh. Their edge and fence targets are filled
        // further down, once the track objects exist.
        m.BodyInMenu = Obj(car, "BodyInMenu", typeof(MeshFilter), typeof(Renderer));
        m.BodyInMenu.tag = "body";
        m.BodyInMenu.AddComponent<Trigger>();
        m.BodyInMenu.AddComponent<CollisionWith>();
        // Each wheel has three objects: a pivot on the car, a visible mesh under the pivot, and a
        // collider with its controller under Wheels.
        GameObject[] pivots = new GameObject[4], meshes = new GameObject[4], colliders = new GameObject[4];
        string[] sides = { "FR", "FL", "BR", "BL" };
        GameObject wheels = Obj(car, "Wheels");
        // Every list and array here uses the same order FR, FL, BR, BL. Index i in wheelList and
        // wheelControllerList therefore refers to the same wheel, and 0 to 3 maps onto the named
        // fields.
        for (int i = 0; i < 4; i++)
        {
            pivots[i] = Obj(car, "Wheel" + sides[i] + "InMenu");
            meshes[i] = Obj(pivots[i], "Wheel" + sides[i], typeof(MeshFilter), typeof(Renderer));
            colliders[i] = Obj(wheels, "Wheel_" + sides[i], typeof(WheelCollider), typeof(WheelController));
            // Every wheel collider gets radius 0.35. This matches the 0.35 height of the first
            // car's wheel positions further down.
            colliders[i].GetComponent<WheelCollider>().radius = 0.35f;
            carController.wheelList.Add(pivots[i].transform);
            carController.wheelControllerList.Add(colliders[i].GetComponent<WheelController>());
        }
        // Disabling Wheels keeps its colliders and controllers out of the frame loop: scripts
        // under an inactive object are neither awoken nor updated until it is activated.
        wheels.SetActive(false);
        m.WheelFRInMenu = pivots[0]; m.WheelFLInMenu = pivots[1]; m.WheelBRInMenu = pivots[2]; m.WheelBLInMenu = pivots[3];
        m.WheelFR = meshes[0]; m.WheelFL = meshes[1]; m.WheelBR = meshes[2]; m.WheelBL = meshes[3];
        m.Wheel_FR = colliders[0]; m.Wheel_FL = colliders[1]; m.Wheel_BR = colliders[2]; m.Wheel_BL = colliders[3];
        // Only the two back wheels carry smoke.
        Obj(m.Wheel_BL, "SmokeBL", typeof(ParticleSystem), typeof(Smoke));
        Obj(m.Wheel_BR, "SmokeBR", typeof(ParticleSystem), typeof(Smoke));

        m.mirrorInMenu = new GameObject("mirrorInMenu");
        m.mirrorBody = Obj(m.mirrorInMenu, "mirrorBody", typeof(MeshFilter));
        GameObject[] mirrorWheels = new GameObject[4];
        // Mirrors the car's wheel layout: each mirror wheel mesh sits under its own pivot, in the
        // same FR, FL, BR, BL order.
        for (int i = 0; i < 4; i++)
            mirrorWheels[i] = Obj(Obj(m.mirrorInMenu, "mirrorWheel" + sides[i] + "Pivot"), "mirrorWheel" + sides[i], typeof(MeshFilter));
        m.mirrorWheelFR = mirrorWheels[0]; m.mirrorWheelFL = mirrorWheels[1]; m.mirrorWheelBR = mirrorWheels[2]; m.mirrorWheelBL = mirrorWheels[3];
        // The whole mirror car starts hidden, together with its body and wheels.
        m.mirrorInMenu.SetActive(false);

        GameObject carCam = new GameObject("CarCam");
        carCam.AddComponent<CarCam>();
        Obj(carCam, "CamHelper");
        m.shadowObject = new GameObject("shadowObject", typeof(MeshFilter));
        m.shadowObject.SetActive(false);
        m.spawn = new GameObject("spawn");
        // The miniature hangs under its own root object, levelMiniatureStand, which Main is not
        // given.
        m.levelMiniature = Obj(new GameObject("levelMiniatureStand"), "levelMiniature", typeof(MeshFilter));

        // The track: meshes swapped in per level, checkpoints, edge and fence, the time trial pickup.
        m.Level_root = new GameObject("Level_root");
        m.road = Obj(m.Level_root, "road", typeof(MeshFilter), typeof(MeshCollider));
        m.fence = Obj(m.Level_root, "fence", typeof(MeshFilter), typeof(MeshCollider));
        m.edge = Obj(m.Level_root, "edge", typeof(MeshFilter), typeof(MeshCollider));
        m.env = Obj(m.Level_root, "env", typeof(MeshFilter));
        m.lines = Obj(m.Level_root, "lines", typeof(MeshFilter));
        m.mark = Obj(m.Level_root, "mark", typeof(MeshFilter));
        m.checkPoints = Obj(m.Level_root, "checkPoints");
        // Three trigger boxes, each pointing back at Main through otherScript.
        for (int i = 0; i < 3; i++)
        {
            GameObject checkPoint = Obj(m.checkPoints, "checkPoint" + i, typeof(BoxCollider));
            checkPoint.GetComponent<BoxCollider>().isTrigger = true;
            checkPoint.AddComponent<CheckPoint>().otherScript = m;
        }
        m.bonusTimeTrial = Obj(m.Level_root, "bonusTimeTrial");
        // The pickup's BoxCollider is left a non-trigger, unlike the checkpoints.
        GameObject bonus = Obj(m.bonusTimeTrial, "bonus", typeof(BoxCollider));
        bonus.AddComponent<TrialRot>().main = m;
        // The track stays inactive until a race shows it. Its checkpoint and pickup scripts
        // therefore receive no Awake in the first frame.
        m.Level_root.SetActive(false);
        // Assigned only here because edge and fence are created after the car's body.
        m.BodyInMenu.GetComponent<Trigger>().targetEdge = m.edge;
        m.BodyInMenu.GetComponent<CollisionWith>().targetFence = m.fence;

        // The data: three cars, eight levels (0-3 lap races, 4-7 time trials).
        m.carPrice = new int[] { 0, 60000, 250000 };
        m.carUnlocked = new bool[] { true, false, false };
        m.carBodyColor = new int[3];
        m.carWheelColor = new int[3];
        m.carMesh = Blank<Mesh>("carMesh", 3);
        // The per-car positions rise with the car index: car 2 sits 0.1 up, with its front wheels
        // at (-0.9, 0.4, -1.4).
        m.carInMenuPos = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 0.05f, 0), new Vector3(0, 0.1f, 0) };
        m.WheelFRInMenuPos = new Vector3[] { new Vector3(-0.8f, 0.35f, -1.3f), new Vector3(-0.85f, 0.35f, -1.35f), new Vector3(-0.9f, 0.4f, -1.4f) };
        m.WheelBRInMenuPos = new Vector3[] { new Vector3(-0.8f, 0.35f, 1.2f), new Vector3(-0.85f, 0.35f, 1.25f), new Vector3(-0.9f, 0.4f, 1.3f) };
        // Play starts on level 0, the only level unlocked.
        m.level = 0;
        // Every per-level array has eight entries for the same index. Level 5, for example, costs
        // 80000, is 1500 long, has 1 lap and mode 1.
        m.levelPrice = new int[] { 0, 30000, 60000, 120000, 40000, 80000, 160000, 200000 };
        m.levelUnlocked = new bool[] { true, false, false, false, false, false, false, false };
        m.levelLength = new int[] { 1200, 1500, 1800, 2100, 1200, 1500, 1800, 2100 };
        m.levelLaps = new int[] { 3, 3, 4, 5, 1, 1, 1, 1 };
        m.levelMode = new int[] { 0, 0, 0, 0, 1, 1, 1, 1 };
        m.levelBestScore = new int[8];
        m.levelMiniatureMesh = Blank<Mesh>("levelMiniatureMesh", 8);
        m.levelRoad = Blank<Mesh>("levelRoad", 8);
        m.levelFence = Blank<Mesh>("levelFence", 8);
        m.levelEdge = Blank<Mesh>("levelEdge", 8);
        m.levelEnv = Blank<Mesh>("levelEnv", 8);
        m.levelLines = Blank<Mesh>("levelLines", 8);
        // There are only four level images, imageLevel0 to imageLevel3, but eight mini maps and
        // eight of each level mesh.
        Texture[] images = Blank<Texture>("imageLevel", 4);
        m.imageLevel0 = images[0]; m.imageLevel1 = images[1]; m.imageLevel2 = images[2]; m.imageLevel3 = images[3];
        Sprite[] maps = Blank<Sprite>("miniMap", 8);
        m.miniMap0 = maps[0]; m.miniMap1 = maps[1]; m.miniMap2 = maps[2]; m.miniMap3 = maps[3];
        m.miniMap4 = maps[4]; m.miniMap5 = maps[5]; m.miniMap6 = maps[6]; m.miniMap7 = maps[7];
        m.materialRoad = new Material { name = "materialRoad" };
        m.materialRoad2 = new Material { name = "materialRoad2" };
        m.materialRadial = new Material { name = "materialRadial" };
        // Named, blank textures: 32 by 32 for the car and 64 by 64 for the road.
        m.carTexture = new Texture2D(32, 32) { name = "carTexture" };
        m.roadTexture = new Texture2D(64, 64) { name = "roadTexture" };
        m.audioBackground0 = new AudioClip { name = "audioBackground0" };
        m.audioBackground1 = new AudioClip { name = "audioBackground1" };
        m.imageButtonBlack = new Sprite { name = "imageButtonBlack" };
        m.imageButtonWhite = new Sprite { name = "imageButtonWhite" };

        // The UI: a menu canvas with the backgrounds and every panel but the race, which has its own.
        GameObject canvas = Ui(null, "Canvas", typeof(Canvas));
        GameObject canvasGame = Ui(null, "CanvasGame", typeof(Canvas));
        GameObject[] colors = new GameObject[7];
        // Seven colour pictures go straight on the menu canvas, outside every panel.
        for (int i = 0; i < 7; i++)
            colors[i] = Picture(canvas, "objColor" + i).gameObject;
        m.objColor0 = colors[0]; m.objColor1 = colors[1]; m.objColor2 = colors[2]; m.objColor3 = colors[3];
        m.objColor4 = colors[4]; m.objColor5 = colors[5]; m.objColor6 = colors[6];
        // Panel index 5 is the only one placed on CanvasGame. All thirteen start inactive, so
        // "panels:" lists nothing until Main opens one.
        m.panel = new GameObject[13];
        for (int i = 0; i < 13; i++)
        {
            m.panel[i] = Ui(i == 5 ? canvasGame : canvas, "panel" + i);
            m.panel[i].SetActive(false);
        }
        GameObject[] p = m.panel;

        // The numbers are Localization element numbers and are shared across panels: 6 on every
        // back label, 27 on every OK, 10 on both home labels, 5 on both buy labels and 18 on both
        // free-video labels.
        Label(p[0], "labelCustomize", 3);
        Label(p[0], "labelNext", 4);
        Label(p[0], "labelFreeCoins", 2);

        Label(p[1], "labelUnlockCar", 33);
        // Texts handed to Main get no element number, since Main writes their contents.
        m.textCarPrice = Label(p[1], "textCarPrice");
        Label(p[1], "labelBuyCar", 5);

        m.textLevelLength1 = Label(p[2], "textLevelLength1");
        m.textLevelLaps1 = Label(p[2], "textLevelLaps1");
        m.textLevelBestScore = Label(p[2], "textLevelBestScore");
        m.objTimeTrial0 = Picture(p[2], "objTimeTrial0").gameObject;
        Label(p[2], "labelPlay", 7);
        Label(p[2], "labelBack", 6);

        m.textLevelLength2 = Label(p[3], "textLevelLength2");
        m.textLevelLaps2 = Label(p[3], "textLevelLaps2");
        m.objTimeTrial1 = Picture(p[3], "objTimeTrial1").gameObject;
        Label(p[3], "labelUnlockLevel", 34);
        m.textLevelPrice = Label(p[3], "textLevelPrice");
        Label(p[3], "labelBuyLevel", 5);

        m.buttonCustomizeBody = Ui(p[4], "buttonCustomizeBody", typeof(Image), typeof(Button)).GetComponent<Button>();
        Label(m.buttonCustomizeBody.gameObject, "labelBody", 8);
        m.buttonCustomizeWheel = Ui(p[4], "buttonCustomizeWheel", typeof(Image), typeof(Button)).GetComponent<Button>();
        Label(m.buttonCustomizeWheel.gameObject, "labelWheel", 9);
        // The colour buttons scroll inside this image. Its child panelCustomizeButtons receives
        // one picture per palette entry.
        m.imageCustomizeButtons = Ui(p[4], "imageCustomizeButtons", typeof(Image), typeof(ScrollRect)).GetComponent<Image>();
        m.panelCustomizeButtons = Ui(m.imageCustomizeButtons.gameObject, "panelCustomizeButtons");
        Color[] palette = { new Color(0.78f, 0.78f, 0.78f), new Color(0.1f, 0.1f, 0.1f), new Color(0.8f, 0.1f, 0.1f), new Color(0.1f, 0.3f, 0.8f),
            new Color(0.9f, 0.75f, 0.1f), new Color(0.1f, 0.6f, 0.2f), new Color(0.95f, 0.45f, 0.1f), new Color(0.5f, 0.2f, 0.6f) };
        // Creates eight pictures, colorButton0 to colorButton7, each coloured from the palette in
        // order.
        for (int i = 0; i < palette.Length; i++)
            Picture(m.panelCustomizeButtons, "colorButton" + i).color = palette[i];
        Label(p[4], "labelBackCustomize", 6);

        // The race HUD on panel 5 feeds CarUIController's fields as well as Main's.
        carUI.textGear = Label(p[5], "textGear");
        carUI.textSpeed = Label(p[5], "textSpeed");
        Label(p[5], "labelKmh", 40);
        carUI.textRpm = Label(p[5], "textRpm");
        carUI.textTimer = Label(p[5], "textTimer");
        carUI.imageSteeringWheel = Picture(p[5], "imageSteeringWheel");
        carUI.imagePedalBrake = Picture(p[5], "imagePedalBrake");
        carUI.imagePedalGas = Picture(p[5], "imagePedalGas");
        // textInGameLap0 is localized, with element 39; textInGameLap next to it is left for Main
        // to write.
        m.textInGameLap0 = Label(p[5], "textInGameLap0", 39);
        m.textInGameLap = Label(p[5], "textInGameLap");
        m.textInGameCountdown = Label(p[5], "textInGameCountdown");
        m.textInGameCountdownTime = Label(p[5], "textInGameCountdownTime");
        m.textDriftScoreInGame = Label(p[5], "textDriftScoreInGame");
        m.textEdgeScoreInGame = Label(p[5], "textEdgeScoreInGame");
        m.textPlusDriftScore = Label(p[5], "textPlusDriftScore");
        m.textPlusDriftMultiplier = Label(p[5], "textPlusDriftMultiplier");
        m.textPlusEdgeScore = Label(p[5], "textPlusEdgeScore");
        // Icons hang under their score texts, so they show and hide with them.
        Picture(m.textPlusEdgeScore.gameObject, "edgeCoinIcon");
        m.textPointsDriftClear = Label(p[5], "textPointsDriftClear");
        m.textPointsEdgeClear = Label(p[5], "textPointsEdgeClear");
        Picture(m.textPointsEdgeClear.gameObject, "edgeClearIcon");
        m.textPlusTimeTrial = Label(p[5], "textPlusTimeTrial");
        m.miniMap = Picture(p[5], "miniMap").gameObject;
        // The position dots are children of the mini map.
        m.dot = Picture(m.miniMap, "dot").gameObject;
        m.dotBonus = Picture(m.miniMap, "dotBonus").gameObject;
        m.pauseButton = Picture(p[5], "pauseButton").gameObject;
        // Host.Touch finds these four areas by name and takes the MultiTouchUI from their parent.
        // The names must stay identical to Host's list, and in the same order, because each area's
        // index there is its finger id.
        m.panelCarInput = Ui(p[5], "panelCarInput", typeof(MultiTouchUI));
        foreach (string area in new[] { "LEFT", "RIGHT", "DOWN", "UP" })
            Picture(m.panelCarInput, area);

        Label(p[6], "labelHome", 10);
        Label(p[6], "labelRestart", 11);
        Label(p[6], "labelContinue", 12);

        Label(p[7], "labelTimeScore", 13);
        m.textTimeScoreFinish = Label(p[7], "textTimeScoreFinish");
        Label(p[7], "labelDriftScore", 14);
        m.textDriftScoreFinish = Label(p[7], "textDriftScoreFinish");
        Label(p[7], "labelEdgeCoins", 15);
        m.textEdgeScoreFinish = Label(p[7], "textEdgeScoreFinish");
        Label(p[7], "labelTotalScore", 16);
        m.textTotalScoreFinish = Label(p[7], "textTotalScoreFinish");
        m.textNewBestScoreFinish = Label(p[7], "textNewBestScoreFinish", 38);
        m.textCoinsFinish = Label(p[7], "textCoinsFinish");
        m.btnAdOnFinish = Picture(p[7], "btnAdOnFinish").gameObject;
        // The video offer's caption, element 45, is a child of the button, so hiding the button
        // hides it too.
        Label(m.btnAdOnFinish, "labelViewVideo", 45);
        Label(p[7], "labelHomeFinish", 10);

        m.textStoreButton0 = Label(p[8], "textStoreButton0");
        m.textStoreVideo = Label(p[8], "textStoreVideo", 18);
        Label(p[8], "labelBuyCoins", 19);
        // Three purchase buttons, numbered 0 to 2, whose texts Main fills.
        m.textButtonIAP0 = Label(p[8], "textButtonIAP0");
        m.textButtonIAP1 = Label(p[8], "textButtonIAP1");
        m.textButtonIAP2 = Label(p[8], "textButtonIAP2");
        Label(p[8], "labelBackStore", 6);

        Label(p[9], "labelMusic", 20);
        m.textMusic = Label(p[9], "textMusic");
        Label(p[9], "labelSound", 21);
        m.textSound = Label(p[9], "textSound");
        Label(p[9], "labelGraphics", 22);
        m.textGraphics = Label(p[9], "textGraphics");
        Label(p[9], "labelLanguage", 1);
        // The language name itself is localized, with element 0, beside the "Language" caption,
        // element 1.
        Label(p[9], "labelLanguageName", 0);
        Label(p[9], "labelOkSettings", 27);

        m.textConfirmProduct = Label(p[10], "textConfirmProduct");
        m.textConfirmPrice = Label(p[10], "textConfirmPrice");
        Label(p[10], "labelOkConfirm", 27);
        Label(p[10], "labelCancel", 28);

        Label(p[11], "labelNotEnough", 29);
        m.imageCoin1 = Picture(p[11], "imageCoin1");
        Label(p[11], "labelGetFree", 18);
        Label(p[11], "labelOkCoins", 27);

        m.textTotalCoins = Label(p[12], "textTotalCoins");
        m.imageCoin0 = Picture(p[12], "imageCoin0");

        // A UI object on the menu canvas with both a Text and FPStemp, outside all panels. Show
        // lists it whenever its text is visible.
        Ui(canvas, "FPStemp", typeof(Text), typeof(FPStemp));
        // This first frame wakes and starts every script on an active object. Scripts under
        // inactive objects, such as the panels, the track, the wheels and the mirror car, wait
        // until those objects are activated.
        EngineLoop.RunFrame();
    }
}
