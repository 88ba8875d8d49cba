// The scenes, built in code as Unity would load them: only the objects that the scripts look up or
// are given, with the real scripts from src/ attached and their public fields set as the scene sets
// them. Buttons are boxes a camera's ray can hit; the HUD lies far from the world, under its own camera.
using System;
using UnityEngine;

/// <summary>
/// Builds each scene. Register must run before any Engine.LoadScene, because LoadScene looks the
/// builders up by name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Main Menu is only a camera plus the menu at the root, with no parent.
        Add("Main Menu", () =>
        {
            Camera(0);
            MainMenu(null);
        });
        Add("Truck Selection", Menu);
        Add("Game", Game);
        // GamePlay shares the Game builder but is left out of BuildScenes, so it has no build
        // index and can be loaded only by name.
        Add("GamePlay", Game);
        Add("Game Over", GameOver);
        Add("Store", () => Obj("Store", null).AddComponent<StoreSceneScript>());
        // Clearing first stops a second Register from doubling the list. The order sets the
        // indices: for example, "Game" is 2 and "Store" is 4.
        Engine.BuildScenes.Clear();
        Engine.BuildScenes.AddRange(new[] { "Main Menu", "Truck Selection", "Game", "Game Over", "Store" });
    }

    static void Add(string name, Action build)
    {
        // Assigning by key replaces any earlier builder with that name; the wrapper prints the
        // scene's name before building it.
        Engine.Scenes[name] = () =>
        {
            Console.WriteLine("--- scene: " + name + " ---");
            build();
        };
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are offsets from the parent; whether
    /// the object is active is set last.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// A box that a camera ray can hit; its collider keeps the default unit size unless a caller
    /// resizes it.
    /// </summary>
    static GameObject Box(string name, GameObject parent, float x, float y, float z = 0, string tag = "Untagged")
    {
        GameObject go = Obj(name, parent, x, y, z, tag);
        go.AddComponent<BoxCollider>();
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    /// <summary>
    /// Adds DialogButton, whose OnMouseDown raises the click event that CarSelection subscribes to.
    /// </summary>
    static GameObject Button(string name, GameObject parent, float x, float y, float z = 0)
    {
        GameObject go = Box(name, parent, x, y, z);
        go.AddComponent<DialogButton>();
        return go;
    }

    static GameObject Text(string name, GameObject parent, float x, float y)
    {
        GameObject go = Obj(name, parent, x, y);
        go.AddComponent<TextMesh>();
        return go;
    }

    /// <summary>
    /// Every scene camera sits at z -10 and is tagged MainCamera. Its x decides what it sees, since
    /// rays here run along +z from the camera's own x and y.
    /// </summary>
    static Camera Camera(float x)
    {
        return Obj("Main Camera", null, x, 0, -10, "MainCamera").AddComponent<Camera>();
    }

    static void MainMenu(GameObject parent)
    {
        GameObject menu = Obj("MainMenu", parent);
        MainMenuScript s = menu.AddComponent<MainMenuScript>();
        s.audioSource = menu.AddComponent<AudioSource>();
        s.playButton = Button("PlayButton", menu, 0, 2);
        s.moreappsButton = Button("MoreAppsButton", menu, -3, 0);
        s.feedbackButton = Button("FeedbackButton", menu, 3, 0);
        s.removeAds = Button("RemoveAdsButton", menu, -3, -3);
        s.restore = Button("RestoreButton", menu, 3, -3);
        // The exit dialog starts inactive at local z -2, between the menu buttons at z 0 and the
        // camera at z -10.
        s.exitDialog = Obj("ExitDialog", menu, 0, 0, -2, active: false);
        s.exitDialogYesButton = Button("ExitYesButton", s.exitDialog, -1, -1);
        s.exitDialogNoButton = Button("ExitNoButton", s.exitDialog, 1, -1);
    }

    static void Menu()
    {
        // All four selection screens are built active in this one scene, each with its root at the
        // origin, and they all share this camera.
        Camera cam = Camera(0);
        // This object is not wired to any field: CarSelection finds ButtonSoundObject and
        // SceneSwitcher with GameObject.Find.
        Obj("ButtonSoundObject", null).AddComponent<AudioSource>();
        SceneSwitcher sw = Obj("SceneSwitcher", null).AddComponent<SceneSwitcher>();
        sw.MainMenuScene = Obj("MainMenuScene", null);
        MainMenu(sw.MainMenuScene);
        sw.LoadingBackground = Obj("LoadingBackground", null, active: false);

        sw.ModeSelectionScene = Obj("ModeSelectionScene", null);
        ModeSelection mode = sw.ModeSelectionScene.AddComponent<ModeSelection>();
        mode.CareerModeButton = Button("CareerModeButton", sw.ModeSelectionScene, -2, 0);
        mode.FreeModeButton = Button("FreeModeButton", sw.ModeSelectionScene, 2, 0);
        mode.BackButton = Button("ModeBackButton", sw.ModeSelectionScene, -6, -4);

        sw.CarSelectionScene = Obj("CarSelectionScene", null);
        CarSelection car = sw.CarSelectionScene.AddComponent<CarSelection>();
        car.Truck1Button = Button("Truck1Button", sw.CarSelectionScene, -6, 0);
        car.Truck2Button = Button("Truck2Button", sw.CarSelectionScene, -2, 0);
        car.Truck3Button = Button("Truck3Button", sw.CarSelectionScene, 2, 0);
        car.Truck4Button = Button("Truck4Button", sw.CarSelectionScene, 6, 0);
        car.BackButton = Button("CarBackButton", sw.CarSelectionScene, -6, -4);

        GameObject screen = sw.LevelSelectionScene = Obj("LevelSelectionScene", null);
        // Prefabs is inactive, so LockedBg under it stays inactive as well.
        GameObject prefabs = Obj("Prefabs", null, active: false);
        // The strip sits 100 units to the left, so level i, at local x 96 + 4i, lands at world x
        // 4i - 4: level 1 at 0, level 2 at 4.
        GameObject strip = Obj("LevelStrip", screen, -100, 0);
        LevelSelection ls = strip.AddComponent<LevelSelection>();
        BoxCollider stripBox = strip.AddComponent<BoxCollider>();
        // The strip's own box covers world x -4 to 60, y -1.5 to 1.5 and z -1.25 to -0.75. That
        // puts it nearer the camera than the level boxes, which span z -0.5 to 0.5.
        stripBox.center = new Vector3(128, 0, -1);
        stripBox.size = new Vector3(64, 3, 0.5f);
        // There is one box per level, tagged Level; the count follows GameConstants.totalLevels.
        for (int i = 1; i <= GameConstants.totalLevels; i++) Box("Level" + i, strip, 96 + 4 * i, 0, 0, "Level");
        ls.cam = cam;
        ls.Prefab_LockedBg = Obj("LockedBg", prefabs, tag: "LockSprite");
        ls.Prefab_LockedBg.AddComponent<SpriteRenderer>();
        ls.FlyButton = Button("FlyButton", screen, 6, -4);
        ls.BackButton = Button("LevelBackButton", screen, -6, -4);
        Obj("Hover", screen);
        // LevelLength sits at local x -178 under its own root.
        Obj("LevelLength", Obj("LevelLengthRoot", screen), -178);
        Button("UnlockAllButton", screen, 4, 4);
        Button("UnlockNowButton", screen, 6, 4);
        Text("LevelText", screen, 0, 3).GetComponent<TextMesh>().text = "Level 1";
        // The locked dialog is built active at z -3, in front of the screen's buttons.
        GameObject locked = Obj("LockedDialog", screen, 0, 0, -3);
        Button("LockedDialogOkButton", locked, 0, -1);
    }

    static void Game()
    {
        // The HUD comes first: its Start picks the truck that the other scripts read.
        GameObject hud = Obj("HUD", null, 1000, 0, -10);
        HudCameraScript h = hud.AddComponent<HudCameraScript>();
        // The HUD camera is on the HUD root itself, at (1000, 0, -10).
        h.HudCamera = hud.AddComponent<Camera>();
        h.hudObj = Obj("hudObj", hud, 0, 0, 10);
        h.pauseButton = Box("PauseButton", h.hudObj, -8, 4);
        h.lightButton = Box("LightButton", h.hudObj, -6, 4);
        h.raceButton = Box("RaceButton", h.hudObj, 8, -4);
        h.breakButton = Box("BrakeButton", h.hudObj, 6, -4);
        h.gearButton = Box("GearButton", h.hudObj, 4, -4);
        h.nitroButton = Box("NitroButton", h.hudObj, 8, -2);
        GameObject bars = Obj("life and time", h.hudObj, 0, 4);
        h.timeBar = Obj("TimeBar", bars);
        h.lifesNumber = Text("LivesNumber", bars, 3, 0);
        h.levelStrip = Obj("LevelStripSprite", hud, -8, 2, 10);
        h.levelStrip.AddComponent<SpriteRenderer>();
        // The progress bar starts inactive. Its AnimationEventsScript raises
        // progressBarFinished_Event whenever its progressBarFinished method is called.
        h.progressBar = Obj("ProgressBar", hud, 0, -2, 10, active: false);
        h.progressBar.AddComponent<Animation>();
        h.progressBar.AddComponent<AnimationEventsScript>();
        h.objectiveDialog = Obj("ObjectiveDialog", hud, 0, -6, 10);
        h.objectiveDialog.AddComponent<SpriteRenderer>();
        Text("ObjectiveText", h.objectiveDialog, 0, 0);
        h.objectiveCheck = Obj("ObjectiveCheck", h.objectiveDialog, active: false);
        h.checkListDialog = Obj("CheckListDialog", hud, 6, -6, 10);
        h.pauseMenu = Obj("PauseMenu", hud, 0, 0, 10, active: false);
        h.insideView = Obj("InsideView", hud, 0, 0, 10);
        h.outsideView = Obj("OutsideView", hud, 0, 0, 10, active: false);
        // Headlights is a root object, not a child of any truck.
        h.SelectedTruckLights = Obj("Headlights", null, active: false);
        // A single failure dialog, built inactive, is shared: each truck's drive script gets it as
        // gameover, and the LevelManager gets it as gameOverDialouge.
        GameObject failed = Obj("LevelFailedDialog", hud, 0, 0, 10, active: false);

        GameObject vehicles = Obj("Vehicles", null);
        Veichle_Manager vm = vehicles.AddComponent<Veichle_Manager>();
        GameObject[] trucks = new GameObject[4];
        // All four trucks are built inactive, so none runs scripts or takes part in contacts until
        // one is activated.
        for (int t = 0; t < 4; t++) trucks[t] = Truck("Truck" + (t + 1), vehicles, failed);
        h.Truck1 = trucks[0];
        h.Truck2 = trucks[1];
        h.Truck3 = trucks[2];
        h.Truck4 = trucks[3];

        GameObject lcObj = Obj("LevelController", null);
        LevelController lc = lcObj.AddComponent<LevelController>();
        lc.hudCamera = hud;
        // One flag per level, all false at the start.
        lc.loadingLevels = new bool[GameConstants.totalLevels];
        GameObject lmObj = Obj("LevelManager", null);
        LevelManager lm = lmObj.AddComponent<LevelManager>();
        lm.HUD = h;
        lm.veichleManager = vm;
        lm.gameOverDialouge = failed;
        GameObject targets = Obj("TargetObjectives", null);
        h.tObjectives = targets.AddComponent<TargetObjectives>();
        for (int level = 1; level <= GameConstants.totalLevels; level++)
        {
            GameObject route = Obj("Route" + level, lcObj);
            Obj("StartPosition", route, 0, 0, -20);
            // Odd levels get two waypoints (at z 20 and 40) and even levels one (at z 20), after a
            // start position at z -20.
            for (int w = 1; w <= 1 + level % 2; w++) Obj("Waypoint" + w, route, 0, 0, 20 * w);
            Mission(level, lmObj);
            // Each level's target group starts inactive and holds two children.
            GameObject target = Obj("Targets" + level, targets, active: false);
            Obj("Target1", target);
            Obj("Target2", target);
        }

        GameObject strip = Text("ObjectiveStrip", hud, 0, 5);
        strip.AddComponent<Animation>();
        // The strip script writes to the TextMesh on its own object.
        strip.AddComponent<ObjectiveStrip>().textMesh = strip.GetComponent<TextMesh>();
        // The arrow's target is set before the arrow turns in the same frame.
        SetArrowTarget arrowTarget = Obj("ArrowTarget", null).AddComponent<SetArrowTarget>();
        lm.arrowScript = Obj("Arrow", null, 0, 2, 0).AddComponent<Arrow>();
        arrowTarget.arrowScipt = lm.arrowScript;
        arrowTarget.levelManager = lm;
        // The outside camera starts inactive, while the map camera, at height 50 with MapCamera on
        // it, starts active.
        h.OutSideCamera = Obj("OutsideCamera", null, 0, 3, -6, active: false);
        h.OutSideCamera.AddComponent<Camera>();
        h.OutSideCamera.AddComponent<SmoothFollowCSharp>();
        h.mapCamera = Obj("MapCamera", null, 0, 50, 0);
        h.mapCamera.AddComponent<Camera>();
        h.mapCamera.AddComponent<MapCamera>();
        Obj("Skidmarks", null).AddComponent<SkidmarksCSharp>();
        // Checkpoints, by the tags that HudCameraScript.progressbarFinished reads.
        string[] checkpoints = { "startPosition", "startPosition1", "gasStation", "repairShop", "sleepingPosition", "endPosition", "endPosition1", "endPosition2" };
        // Checkpoint i stands at (30, 0, 10i), uses its name as its tag and has no collider.
        for (int i = 0; i < checkpoints.Length; i++) Obj(checkpoints[i] + "Checkpoint", null, 30, 0, 10 * i, checkpoints[i]);
    }

    static GameObject Truck(string name, GameObject parent, GameObject gameover)
    {
        // Each truck is tagged Car, built inactive, and given a Rigidbody mass of 10000.
        GameObject truck = Obj(name, parent, tag: "Car", active: false);
        truck.AddComponent<Rigidbody>().mass = 10000;
        SimpleDriveScript d = truck.AddComponent<SimpleDriveScript>();
        d.engineStart = 1;
        d.gameover = gameover;
        // Ten wheel colliders and ten visible wheels, paired by index and all placed at the
        // truck's origin.
        d.wheels = new Transform[10];
        d.visibleWheels = new Transform[10];
        for (int w = 0; w < 10; w++)
        {
            d.wheels[w] = Obj("WheelCollider" + w, truck).transform;
            d.wheels[w].gameObject.AddComponent<WheelCollider>();
            d.visibleWheels[w] = Obj("Wheel" + w, truck).transform;
        }
        d.tailLights = Obj("TailLights", truck, active: false);
        d.reverseLights = Obj("ReverseLights", truck, active: false);
        truck.AddComponent<VehicleControl>();
        truck.AddComponent<TruckFlipDetection>();
        truck.AddComponent<playCarCrashSound>();
        // This 2x2x4 box is tagged CarCollider, the tag each PickPointObjective's ObjectTag names.
        // For example, a truck at z 18 spans z 16 to 20 and meets pick point 1's trigger at z 18
        // to 22.
        Box("CarCollider", truck, 0, 0, 0, "CarCollider").GetComponent<BoxCollider>().size = new Vector3(2, 2, 4);
        // CamTarget, tagged cam, sits 2 units above and 6 behind the truck.
        Obj("CamTarget", truck, 0, 2, -6, "cam");
        return truck;
    }

    /// <summary>A chain of two or three pick points, 20 units apart along z, the first shown.</summary>
    static void Mission(int level, GameObject parent)
    {
        GameObject mission = Obj("Mission" + level, parent);
        mission.AddComponent<LinkedLevels>();
        // Odd levels get three points and even levels two: level 1 has 3, level 2 has 2.
        int count = 2 + level % 2;
        PickPointObjective last = null;
        for (int k = 1; k <= count; k++)
        {
            // Only the first point starts active; the later ones start inactive.
            GameObject p = Obj("PickPoint" + k, mission, 0, 0, 20 * k, active: k == 1);
            PickPointObjective o = p.AddComponent<PickPointObjective>();
            o.ObjectTag = "CarCollider";
            // The last point reads "Objective: done" and is marked as last; every other point
            // names the point after it.
            o.ObjectiveText = k == count ? "Objective: done" : "Objective: reach point " + (k + 1);
            o.isLastObjective = k == count;
            BoxCollider box = p.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(4, 4, 4);
            GameObject arrows = Obj("Arrows", p);
            Obj("ArrowLeft", arrows);
            Obj("ArrowRight", arrows);
            // Each point's next is the following point's object. In level 1, PickPoint1.next is
            // PickPoint2 and PickPoint2.next is PickPoint3, while the last point keeps the
            // default.
            if (last != null) last.next = p;
            last = o;
        }
    }

    static void GameOver()
    {
        Camera cam = Camera(0);
        GameObject root = Obj("GameOver", null);
        GameOverScript s = root.AddComponent<GameOverScript>();
        // The one camera is handed over twice: as the Camera in main and as its GameObject in
        // camera.
        s.main = cam;
        s.camera = cam.gameObject;
        s.effectAudioSource = root.AddComponent<AudioSource>();
        // The Game Over buttons are plain boxes without DialogButton, unlike the menu buttons.
        s.removeAds = Box("RemoveAdsButton", root, 6, 4);
        // The three banners start inactive; LevelComplete is active and assigned to no field.
        s.crash = Obj("Crash", root, active: false);
        s.timeUp = Obj("TimeUp", root, active: false);
        s.levelComplete = Obj("LevelCompleteBanner", root, active: false);
        Obj("LevelComplete", root);
        s.buttons = Obj("Buttons", root);
        s.restartButton = Box("RestartButton", s.buttons, -3, -3);
        s.mainMenuButton = Box("MainMenuButton", s.buttons, 0, -3);
        s.nextButton = Box("NextButton", s.buttons, 3, -3);
        s.loading = Obj("Loading", root, active: false);
        s.levelTxt = Text("LevelText", root, 0, 3);
        s.timeTxt = Text("TimeText", root, 0, 2);
        s.earningTxt = Text("EarningText", root, 0, 1);
        s.totalEarningTxt = Text("TotalEarningText", root, 0, 0);
        // The rate dialog starts inactive at z -2, in front of the rest of the screen.
        s.dialog = Obj("RateDialog", root, 0, 0, -2, active: false);
        s.dialogYesButton = Box("RateYesButton", s.dialog, -1, -1);
        s.dialogNoButton = Box("RateNoButton", s.dialog, 1, -1);
    }
}
