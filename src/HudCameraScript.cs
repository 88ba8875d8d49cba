/*
 * Runs the in-game driving HUD. It picks the active truck from saved preferences and sets the
 * level's time and life budget. It reads mouse or touch input through HudCamera and turns button
 * hits into throttle, brake, nitro, gear, pause and headlight commands on the truck's
 * VehicleControl. Each frame it counts down the clock, scales the time bar, picks an earning tier
 * and loads the "Game Over" scene on time-out or when lives run out. Trigger zones call
 * showProgressBar, and when the progress bar's finished event fires, progressbarFinished acts on
 * the stored object's tag; dialogs slide with iTween and chain their next step through
 * "oncomplete" method names on this object.
 */
using UnityEngine;

public class HudCameraScript : MonoBehaviour {

    public Camera HudCamera;

    public GameObject pauseButton;
    public GameObject lightButton;
    public GameObject raceButton;
    public GameObject breakButton;
    public GameObject gearButton;
    public GameObject nitroButton;
    public GameObject timeBar;
    public GameObject progressBar;

    public GameObject lifesNumber;
    public GameObject objectiveDialog;
    public GameObject objectiveText;
    public GameObject levelStrip;
    public GameObject insideView;
    public GameObject outsideView;
    public GameObject pauseMenu;
    public GameObject pauseMainMenuButton;
    public GameObject pauseRestartButton;
    public GameObject pauseResumeButton;

    public GameObject hudObj;

    public GameObject checkListDialog;
    /// <summary>
    /// Resting position of the checklist dialog, captured once in Start; showCheckListDialog and
    /// hideCheckListDialog move to fixed heights relative to it rather than to the dialog's current
    /// position.
    /// </summary>
    private Vector3 checkListDialogOldPosition;
    public GameObject objectiveCheck;

    public GameObject Truck;
    public GameObject Truck1;
    public GameObject Truck2;
    public GameObject Truck3;
    public GameObject Truck4;

    public GameObject TruckLights1;
    public GameObject TruckLights2;
    public GameObject TruckLights3;
    public GameObject TruckLights4;

    public GameObject SelectedTruckLights;

    public GameObject OutSideCamera;

    public GameObject mapCamera;

    /// <summary>
    /// Tracks which view switchCameraFunction last selected; animateTruck and animate2Truck also
    /// clear it when they hide both views.
    /// </summary>
    public bool insideCamera = true;
    public bool isPause = false;
    public bool gameOver = false;
	/// <summary>
	/// The checkpoint flags below are set by progressbarFinished when the object with the matching
	/// tag finishes its progress bar.
	/// </summary>
	public bool startPosition = false;
	public bool endPosition;
    public bool gasStation;
    public bool repairShop;
    public bool sleepStation;

    /// <summary>
    /// Read from the "Truck" preference in Start, where 1 to 4 select Truck1 to Truck4.
    /// </summary>
    private int selectedTruck = 1;
    /// <summary>
    /// Holds 0 or 1; lightFunction flips it together with the headlight sprite and
    /// SelectedTruckLights.
    /// </summary>
    private int isLightOn = 0;

    /// <summary>
    /// Remaining seconds, set by setLevelValues and reduced by frame time in gameCalculation while
    /// the clock runs.
    /// </summary>
    public float mytime;
    /// <summary>
    /// Fraction of time left, used directly as the time bar's x scale; it starts at the bar's
    /// authored scale until gameCalculation first updates it.
    /// </summary>
    public float timeBarValue;
    /// <summary>
    /// Starting value of mytime, copied in Start after setLevelValues, and used as the denominator
    /// of timeBarValue and in the elapsed time written by setPrefrences.
    /// </summary>
    public float totalTime;
    public int lifes = 10;
    /// <summary>
    /// Reward tier chosen each frame from timeBarValue and saved by setPrefrences.
    /// </summary>
    public int earning;

    public AudioClip hornClip;
    public AudioClip breakClip;
    public AudioClip busStartClip;
    public AudioClip busSoundClip;
    public AudioClip crashSoundClip;
    public AudioClip lightSoundClip;
    public AudioClip bumpClip;
    public AudioClip ringCollectionClip;

    /// <summary>
    /// Gear multiplier written into vControl.hudSpeed when race or nitro is pressed: 1 drives
    /// forward, -1 reverses. touchEndFunctions cycles it when the gear button is released.
    /// </summary>
    public float direction = 1f;
    /// <summary>
    /// Audio sources added to the chosen truck in Start; mAudioSource2 carries every one-shot
    /// effect and is the source stopHorn stops.
    /// </summary>
    private AudioSource mAudioSource;
    private AudioSource mAudioSource1;
    private AudioSource mAudioSource2;

    /// <summary>
    /// True from showCheckListDialog until hideCheckListDialog runs; pauseFunction checks it to
    /// retract the checklist when pausing.
    /// </summary>
    private bool checkListDialogShown = false;


    public VehicleControl vControl;

    public Timer startTimer;
    public Timer endTimer;
    public Timer hornTimer;

    /// <summary>
    /// Copied into SmoothFollowCSharp.height every frame in Update; being static, one value is
    /// shared by all instances and can be set without a reference to this component.
    /// </summary>
    static public float outsideCamHeight = 2f;
    /// <summary>
    /// Debounce for playBreakSound: set when the brake clip plays and cleared in Update when the 2
    /// second hornTimer expires.
    /// </summary>
    private bool isBrakeApplied = false;

    public TargetObjectives tObjectives;

    /// <summary>
    /// True while the race button is held; gameCalculation uses it to raise or lower the engine
    /// pitch.
    /// </summary>
    private bool raceIsOn;
    private RaycastHit hit;
    private Ray myRay;
    private Ray ray;
    private Touch touch;
    /// <summary>
    /// Arms life loss. consumeLife clears it, and setConsumeLifeFlag sets it again after the
    /// counter animation, on resume, or at once in Level_0, so one crash costs one life.
    /// </summary>
    private bool consumeLifeFlag;
    private float timebarOffsetx;


    void OnApplicationQuit()
    {
        Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
    }

    private void Awake()
    {
        // The timers are built here, before Start and the first Update, so Update's null checks
        // pass from the first frame; the start and end sequences last 4 s and the brake-sound
        // cooldown 2 s.
        startTimer = new Timer();
        startTimer.SetTimeDuration(4f);

        endTimer = new Timer();
        endTimer.SetTimeDuration(4f);

        hornTimer = new Timer();
        hornTimer.SetTimeDuration(2f);
        // Logs the "GamePlay" screen name with the analytics singleton.
        GoogleAnalyticsV4.getInstance().LogScreen("GamePlay");
    }
    // Use this for initialization
    void Start()
    {
        Debug.Log("hudcamera");

        // Ad calls run only outside the Windows editor and only when the remove-ads preference is
        // not 1; they hide the banner and preload the interstitial used at the end of gameplay.
        if (Application.platform != RuntimePlatform.WindowsEditor)
         if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1) 
        {

            MoPubAds.hideBanner();
            MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
        }

        Debug.Log("Hud Camera Script");

        // Must run before totalTime is copied, because totalTime fixes the denominator of the time
        // bar; for example, level 2 gives mytime 65, so totalTime becomes 65.
        setLevelValues();

        totalTime = mytime;

        timeBarValue = timeBar.transform.localScale.x;
        checkListDialogOldPosition = checkListDialog.transform.position;
        Debug.Log("Time Bar value " + timeBarValue);

        consumeLifeFlag = true;

        gameOver = false;

        // A preference outside 1 to 4, including 0 when no truck was saved, activates no truck and
        // leaves Truck as assigned in the Inspector.
        selectedTruck = PlayerPrefs.GetInt("Truck");


        if (selectedTruck == 1)
        {
            Truck1.SetActive(true);
            Truck = Truck1;
        }
        if (selectedTruck == 2)
        {
            Truck2.SetActive(true);
            Truck = Truck2;
        }
        if (selectedTruck == 3)
        {
            Truck3.SetActive(true);
            Truck = Truck3;
        }
        if (selectedTruck == 4)
        {
            Truck4.SetActive(true);
            Truck = Truck4;
        }
        Debug.Log(Truck.name);
        // Both sources are attached at runtime to whichever truck was chosen, so the sound methods
        // follow the active truck.
        mAudioSource2 = Truck.AddComponent<AudioSource>();
        mAudioSource = Truck.AddComponent<AudioSource>();

        // Every HUD button press drives this component, so Truck must be resolved before any input
        // arrives.
        vControl = Truck.transform.GetComponent<VehicleControl>();
        // The strip sprite path ends with the level number, so level 3 loads the resource named
        // "l3" in that folder.
        levelStrip.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/LevelSelection/Levels Text/l" + PlayerPrefs.GetInt("Level"), typeof(Sprite));

        // The strip slides in to x = 0 between 1 s and 2 s, and the second tween starts at 2 s and
        // slides it out to x = -8.
        iTween.MoveTo(levelStrip, iTween.Hash("x", 0f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f, "delay", 1f));
        iTween.MoveTo(levelStrip, iTween.Hash("x", -8f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f, "delay", 2f));

        // progressbarFinished runs when the progress bar animation reports completion; it relies
        // on hitObject having been set by showProgressBar.
        progressBar.GetComponent<AnimationEventsScript>().progressBarFinished_Event += progressbarFinished;

        // Hiding this bar in Level_0 also stops the countdown, because gameCalculation only lowers
        // mytime while this object is active.
        lifeAndTimeBar = GameObject.Find("life and time");
        if (Application.loadedLevelName == "Level_0")
        {
            lifeAndTimeBar.SetActive(false);
        }

    }

    /// <summary>
    /// Once checkLevelCompleteFlags sets this flag, Update accumulates delayTimer and loads the
    /// Game Over scene when it reaches 10.
    /// </summary>
    bool loadNextLevelAfterDelay = false;
    double delayTimer;

    // Update is called once per frame
    void Update()
    {

        // Clock, game-over checks, earning tier and engine pitch are updated before timers and
        // input are handled.
        gameCalculation();
        if (loadNextLevelAfterDelay)
        {
            // Each frame adds 0.1 plus the frame time; at 60 fps that is about 0.117 per frame, so
            // 10 is reached after about 86 frames, roughly 1.4 s.
            delayTimer += 0.1 + Time.deltaTime;
        }
        if (delayTimer >= 10)
        {
            Debug.Log("Load Game Over");
            Application.LoadLevel("Game Over");
        }

        // When the 2 s cooldown started by playBreakSound runs out, the brake sound can play
        // again.
        if (hornTimer != null)
            if (hornTimer.Toggle())
            {
                hornTimer.Stop();
                isBrakeApplied = false;
            }

        // When the 4 s start sequence started by truckStartAnimation ends, the truck, HUD and, if
        // it was on, the outside camera are shown again.
        if (startTimer != null)
            if (startTimer.Toggle())
            {
                startTimer.Stop();
                enableStartObjects(true);
            }

        // When the 4 s end sequence started by animateTruck or animate2Truck ends, the Game Over
        // scene is loaded.
        if (endTimer != null)
        {
            if (endTimer.Toggle())
            {
                endTimer.Stop();
                animateTruckForEnd();
            }
        }

        if (OutSideCamera != null)
        {
            OutSideCamera.GetComponent<SmoothFollowCSharp>().height = outsideCamHeight;
        }

        // In the editor, holding the mouse button repeats the press actions every frame. On
        // release, the ray kept from the last held frame is cast again, so the release acts on
        // whatever was under the cursor then.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButton(0))
            {
                ray = HudCamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    touchBeginFunctions(hit);
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                if (Physics.Raycast(ray, out hit))
                    touchEndFunctions(hit);
            }
        }
        else
        {
            // On devices, each touch is cast through HudCamera. Began runs the press actions and,
            // unless paused, the pause and light buttons; Ended runs the release actions.
            for (int i = 0; i < Input.touchCount; i++)
            {
                touch = Input.GetTouch(i);
                ray = HudCamera.ScreenPointToRay(touch.position);

                if (Physics.Raycast(ray, out hit))
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        touchBeginFunctions(hit);

                        if (!isPause)
                        {
                            BtnFunctions(hit);
                        }

                    }
                    if (touch.phase == TouchPhase.Ended)
                    {
                        touchEndFunctions(hit);

                    }
                }
            }
        }

        // In the editor, the pause and light buttons fire on mouse release rather than on press.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            myRay = HudCamera.ScreenPointToRay(Input.mousePosition);


            if (Physics.Raycast(myRay, out hit))
            {
                if (Input.GetMouseButtonUp(0))
                {
                    if (!isPause)
                        BtnFunctions(hit);
                }
            }
        }

        // Only the x scale shows the remaining fraction; y and z stay at 1.
        timeBar.transform.localScale = new Vector3(timeBarValue, 1f, 1f);

        // Shows the count as, for example, " x 5".
        lifesNumber.transform.GetComponent<TextMesh>().text = " x " + lifes;

    }

    /// <summary>
    /// Press handler: compares the hit object with each drive button. Race and nitro set hudSpeed
    /// to direction, so reverse gear gives -1; brake drops raceIsOn and sets hudBrake.
    /// </summary>
    void touchBeginFunctions(RaycastHit mhit)
    {


        if (mhit.collider.gameObject == raceButton.gameObject)
        {
            raceButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Race1", typeof(Sprite));
            Debug.Log("race");

            raceIsOn = true;
            vControl.hudSpeed = (direction);

        }
        if (mhit.collider.gameObject == breakButton.gameObject)
        {
            raceIsOn = false;
            vControl.hudBrake = true;
        }

        if (mhit.collider.gameObject == nitroButton.gameObject)
        {
            vControl.hudSpeed = direction;
            vControl.hudNitro = true;
            nitroButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/nos2", typeof(Sprite));
        }
    }

    /// <summary>
    /// Release handler: cycles the gear if the gear button was hit, then clears every drive input
    /// and restores the button sprites, so throttle, brake and nitro last only while held.
    /// </summary>
    void touchEndFunctions(RaycastHit mhit)
    {
        Debug.Log("touch end function");
        if (hit.collider.gameObject == gearButton.gameObject)
        {
            // Gear cycle: 0 or -1 go to 1 with the Gear1 sprite, and 1 goes to -1 with the Gear2
            // sprite.
            if (direction == 0)
            {
                gearButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Gear1", typeof(Sprite));
                direction = 1f;
            }
            else if (direction == 1)
            {
                gearButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Gear2", typeof(Sprite));
                direction = -1f;
            }
            else if (direction == -1)
            {
                gearButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Gear1", typeof(Sprite));
                direction = 1f;

            }
        }

        raceIsOn = false;
        raceButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Race", typeof(Sprite));
        breakButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Break", typeof(Sprite));
        nitroButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/nos1", typeof(Sprite));
        vControl.hudSpeed = 0f;
        vControl.hudNitro = false;
        vControl.hudBrake = false;
    }

    void BtnFunctions(RaycastHit mhit)
    {
        // Pausing also applies the brake; resumeFunction releases it.
        if (mhit.collider.gameObject == pauseButton.gameObject)
        {
            vControl.hudBrake = true;
            pauseFunction();

            Debug.Log("Paused With Leadbolt interstitial ");
        }
        if (mhit.collider.gameObject == lightButton.gameObject)
        {
            lightFunction();
        }
    }

    GameObject lifeAndTimeBar;

    public void gameCalculation()
    {
        // The clock runs only when not paused and when the life-and-time bar exists and is active.
        if (!isPause&&(lifeAndTimeBar!=null&&lifeAndTimeBar.activeSelf))
        {
            mytime -= Time.deltaTime;
            if (!gameOver)
            {
                // For example, with totalTime 45 and mytime 36 at 0.016 s per frame, timeBarValue
                // is (36 - 0.016) / 45 ≈ 0.7996, which falls in the 150 tier.
                timeBarValue = ((mytime - Time.deltaTime) / totalTime);
            }
        }
        // Time-out zeroes the saved earning and time, records the reason "TimeUp" and loads the
        // Game Over scene.
        if (timeBarValue <= 0f)
        {
            gameOver = true;
            PlayerPrefs.SetInt("Earning", 0);
            PlayerPrefs.SetInt("Time", 0);
            PlayerPrefs.SetString("GameOver", "TimeUp");
            Application.LoadLevel("Game Over");
        }

        // Running out of lives saves the same zero results with the reason "Crash".
        if (lifes <= 0)
        {
            gameOver = true;
            PlayerPrefs.SetInt("Earning", 0);
            PlayerPrefs.SetInt("Time", 0);
            PlayerPrefs.SetString("GameOver", "Crash");
            Application.LoadLevel("Game Over");
        }

        // Tiers: above 0.8 gives 200, 0.5 to 0.8 gives 150, 0.3 to 0.5 gives 120 and 0 to 0.3
        // gives 90. On a shared boundary the later check wins, so exactly 0.5 gives 120 and
        // exactly 0.3 gives 90.
        if (timeBarValue <= 0.8f && timeBarValue >= 0.5f)
        {
            earning = 150;
        }
        if (timeBarValue <= 0.5f && timeBarValue >= 0.3f)
        {
            earning = 120;
        }
        if (timeBarValue <= 0.3f && timeBarValue >= 0.0f)
        {
            earning = 90;
        }
        else if (timeBarValue > 0.8f)
        {
            earning = 200;
        }

        // Pitch rises 0.01 per frame while race is held and can finish just above 3, then falls
        // back toward 1 on release; at 60 fps going from 1 to 3 takes about 200 frames, roughly
        // 3.3 s.
        if (raceIsOn == true && Truck.GetComponent<AudioSource>().pitch <= 3f)
        {
            Truck.GetComponent<AudioSource>().pitch += 0.01f;
        }

        if (raceIsOn == false && Truck.GetComponent<AudioSource>().pitch > 1f)
        {
            Truck.GetComponent<AudioSource>().pitch -= 0.01f;
        }
    }

    /// <summary>
    /// Stores results for the Game Over scene. Time is elapsed whole seconds, each value truncated
    /// first: totalTime 45 and mytime 12.7 give 45 - 12 = 33.
    /// </summary>
    public void setPrefrences()
    {
        PlayerPrefs.SetInt("Earning", earning);
        PlayerPrefs.SetInt("Time", (int)totalTime - (int)mytime);
        PlayerPrefs.SetString("GameOver", "LevelComplete");
    }

    public void loadNextLevel()
    {
        Application.LoadLevel("Game Over");

    }

    /// <summary>
    /// Starts the 4 s start timer and hides the truck and HUD. The outside camera state is recorded
    /// before enableStartObjects(false), which would deactivate it, so Update can restore it.
    /// </summary>
    public void truckStartAnimation()
    {
        Debug.Log("Start Animation of Truck");
        startTimer.StartTimer();

        outsideCameraWasActive = OutSideCamera.activeSelf;

        enableStartObjects(false);
    }

    private bool outsideCameraWasActive;
    /// <summary>
    /// The outside camera is toggled only if it was on when the start sequence began, so a player
    /// in the inside view stays there.
    /// </summary>
    public void enableStartObjects(bool enable)
    {
        Truck.SetActive(enable);
        if (outsideCameraWasActive)
        {
            OutSideCamera.SetActive(enable);
        }
        hudObj.SetActive(enable);
    }
    public void animateTruckForEnd()
    {
        loadNextLevel();
    }
    /// <summary>
    /// End sequence: hides both cameras' views, the HUD and all four trucks, saves the results,
    /// then starts the 4 s end timer; Update loads the Game Over scene when it expires.
    /// </summary>
    public void animateTruck()
    {
        OutSideCamera.SetActive(false);
        insideView.SetActive(false);
        outsideView.SetActive(false);

        insideCamera = false;

        HudCamera.enabled = false;
        hudObj.SetActive(false);

        Truck1.SetActive(false);
        Truck2.SetActive(false);
        Truck3.SetActive(false);
        Truck4.SetActive(false);

        setPrefrences();
        endTimer.StartTimer();


    }
    /// <summary>
    /// Runs the same end sequence as animateTruck, step for step.
    /// </summary>
    public void animate2Truck()
    {
        OutSideCamera.SetActive(false);
        insideView.SetActive(false);
        outsideView.SetActive(false);

        insideCamera = false;

        HudCamera.enabled = false;
        hudObj.SetActive(false);

        Truck1.SetActive(false);
        Truck2.SetActive(false);
        Truck3.SetActive(false);
        Truck4.SetActive(false);


        setPrefrences();

        endTimer.StartTimer();
    }

    /// <summary>
    /// Copies the objective state; when the target is achieved it saves the results, and Update
    /// then starts counting toward loading the Game Over scene.
    /// </summary>
    public void checkLevelCompleteFlags()
    {
        loadNextLevelAfterDelay = tObjectives.isTargetAchieved;
        if (loadNextLevelAfterDelay)
        {
            setPrefrences();
	    }
	}
		
	/// <summary>
	/// The effect methods below play through mAudioSource2, which exists only after Start.
	/// </summary>
	public void playHorn()
    {
        mAudioSource2.PlayOneShot(hornClip);
    }

    public void playCrashSound()
    {
        mAudioSource2.PlayOneShot(crashSoundClip);
    }

    public void playLightSound()
    {
        mAudioSource2.PlayOneShot(lightSoundClip);
    }

    public void playRingCollectionSound()
    {
        mAudioSource2.PlayOneShot(ringCollectionClip);
    }

    public void stopHorn()
    {
        mAudioSource2.Stop();
    }

    /// <summary>
    /// Puts the looping engine clip on the truck's AudioSource, the same one whose pitch
    /// gameCalculation raises and lowers, and starts it.
    /// </summary>
    public void playBusStart()
    {
        Truck.GetComponent<AudioSource>().clip = busSoundClip;
        Truck.GetComponent<AudioSource>().loop = true;
        Truck.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Plays at most once until hornTimer expires 2 s later, so holding the brake does not restart
    /// the clip.
    /// </summary>
    public void playBreakSound()
    {
        if (isBrakeApplied)
            return;
        isBrakeApplied = true;

        mAudioSource2.PlayOneShot(breakClip);
        hornTimer.StartTimer();
    }

    public void playBusSound()
    {
        Truck.GetComponent<AudioSource>().Play();
    }

    public void stopBusSound()
    {
        Truck.GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Takes one life per armed window. The counter pulses between scale 0.2 and 0.1 in four 0.3 s
    /// tweens starting at 0, 0.3, 0.6 and 0.9 s, and the last one calls setConsumeLifeFlag at about
    /// 1.2 s. Level_0 re-arms immediately.
    /// </summary>
    public void consumeLife()
    {
        if (consumeLifeFlag)
        {
            playCrashSound();

            lifes -= 1;
            consumeLifeFlag = false;
            iTween.ScaleTo(lifesNumber, iTween.Hash("x", 0.2f, "y", 0.2f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 0.3f));
            iTween.ScaleTo(lifesNumber, iTween.Hash("x", 0.1f, "y", 0.1f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 0.3f, "delay", 0.3f));
            iTween.ScaleTo(lifesNumber, iTween.Hash("x", 0.2f, "y", 0.2f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 0.3f, "delay", 0.6f));
            iTween.ScaleTo(lifesNumber, iTween.Hash("x", 0.1f, "y", 0.1f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 0.3f, "delay", 0.9f, "oncomplete", "setConsumeLifeFlag", "oncompletetarget", transform.gameObject));
            if (Application.loadedLevelName == "Level_0")
            {
                setConsumeLifeFlag();
            }
        }
    }

    public void setConsumeLifeFlag()
    {
        consumeLifeFlag = true;
    }

    /// <summary>
    /// Assigns and starts the looping engine clip, then calls Play on the same source again.
    /// </summary>
    void startFunction()
    {
        playBusStart();
        playBusSound();
    }

    /// <summary>
    /// isPause stops the clock and the pause and light button handling; the HUD gives way to the
    /// pause menu, and a visible checklist is retracted.
    /// </summary>
    public void pauseFunction()
    {
        isPause = true;
        hudObj.SetActive(false);
        pauseMenu.SetActive(true);
        if (checkListDialogShown)
        {
            hideCheckListDialog();
        }
    }

    /// <summary>
    /// Restores the HUD, re-arms life loss and releases the brake that the pause button applied.
    /// </summary>
    public void resumeFunction()
    {
        isPause = false;
        hudObj.SetActive(true);
        pauseMenu.SetActive(false);
        setConsumeLifeFlag();
        vControl.hudBrake = false;
    }

    /// <summary>
    /// Flips between the inside view and the outside camera, showing the matching view object for
    /// the current mode.
    /// </summary>
    public void switchCameraFunction()
    {
        if (insideCamera)
        {
            OutSideCamera.SetActive(true);
            insideView.SetActive(false);
            outsideView.SetActive(true);

            insideCamera = false;
        }
        else
        {
            OutSideCamera.SetActive(false);

            outsideView.SetActive(false);
            insideView.SetActive(true);

            insideCamera = true;
        }
    }
    public void lightFunction()
    {
        playLightSound();
        if (isLightOn == 0)
        {
            lightButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/HeadlightOn", typeof(Sprite));


            SelectedTruckLights.SetActive(true);

            isLightOn = 1;
        }
        else
        {
            lightButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/HeadlightOff", typeof(Sprite));

            SelectedTruckLights.SetActive(false);

            isLightOn = 0;
        }
    }

    /// <summary>
    /// Each show method swaps the dialog sprite and slides it up 5 units over 1 s from its current
    /// position; on completion hideObjectiveBar slides it back down.
    /// </summary>
    public void showLoadingDialog()
    {
        objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Loading", typeof(Sprite));
        iTween.MoveTo(objectiveDialog, iTween.Hash("y", objectiveDialog.transform.position.y + 5f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f, "oncomplete", "hideObjectiveBar", "oncompletetarget", transform.gameObject));
    }


    public void showStartDialog1()
    {
        objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Loading", typeof(Sprite));
        iTween.MoveTo(objectiveDialog, iTween.Hash("y", objectiveDialog.transform.position.y + 5f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f, "oncomplete", "hideObjectiveBar", "oncompletetarget", transform.gameObject));
    }
    /// <summary>
    /// Also schedules the checklist, then calls animateTruckForEnd, which loads the Game Over scene
    /// within this same call.
    /// </summary>
    public void showUnloadingDialog()
    {
        objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Unloading", typeof(Sprite));
        iTween.MoveTo(objectiveDialog, iTween.Hash("y", objectiveDialog.transform.position.y + 5f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f, "oncomplete", "hideObjectiveBar", "oncompletetarget", transform.gameObject));

		showCheckListDialog();

        Debug.Log("animating truck and then loading next scene in 15 seconds");
		animateTruckForEnd();
    }
    /// <summary>
    /// Ends the level through animateTruck, so the scene changes only after the 4 s end timer.
    /// </summary>
    public void show1UnloadingDialog()
    {
        objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Unloading", typeof(Sprite));
        iTween.MoveTo(objectiveDialog, iTween.Hash("y", objectiveDialog.transform.position.y + 5f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f, "oncomplete", "hideObjectiveBar", "oncompletetarget", transform.gameObject));

        Debug.Log("animating truck and then loading next scene in 15 seconds");
        animateTruck();
    }
    /// <summary>
    /// Same as show1UnloadingDialog but ends through animate2Truck.
    /// </summary>
    public void show2UnloadingDialog()
    {
        objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Unloading", typeof(Sprite));
        iTween.MoveTo(objectiveDialog, iTween.Hash("y", objectiveDialog.transform.position.y + 5f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f, "oncomplete", "hideObjectiveBar", "oncompletetarget", transform.gameObject));

        Debug.Log("animating truck and then loading next scene in 15 seconds");
        animate2Truck();
    }


    /// <summary>
    /// The gas station, sleeping and repair dialogs also schedule the checklist slide-in after its
    /// 3.5 s delay.
    /// </summary>
    public void showGasStationDialog()
    {
        objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/GasStation", typeof(Sprite));
        iTween.MoveTo(objectiveDialog, iTween.Hash("y", objectiveDialog.transform.position.y + 5f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f, "oncomplete", "hideObjectiveBar", "oncompletetarget", transform.gameObject));
		showCheckListDialog();
    }
    public void showSleepingDialog()
    {
        objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/SleepingPoint", typeof(Sprite));
        iTween.MoveTo(objectiveDialog, iTween.Hash("y", objectiveDialog.transform.position.y + 5f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f, "oncomplete", "hideObjectiveBar", "oncompletetarget", transform.gameObject));
		showCheckListDialog();
    }
    public void showRepairDialog()
    {
        objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/RepairShop", typeof(Sprite));
        iTween.MoveTo(objectiveDialog, iTween.Hash("y", objectiveDialog.transform.position.y + 5f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f, "oncomplete", "hideObjectiveBar", "oncompletetarget", transform.gameObject));
		showCheckListDialog();
    }


    /// <summary>
    /// Hides the checkmark, waits 1 s, slides the dialog down 5 units over 1 s, then calls
    /// showNextObjective, whose body is empty.
    /// </summary>
    public void hideObjectiveBar()
    {
        objectiveCheck.SetActive(false);
        iTween.MoveTo(objectiveDialog, iTween.Hash("y", objectiveDialog.transform.position.y - 5f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f, "delay", 1f, "oncomplete", "showNextObjective", "oncompletetarget", transform.gameObject));
    }

    /// <summary>
    /// Waits 3.5 s, slides the checklist to 5 units above its resting height over 1 s, and then
    /// chains straight into hideCheckListDialog.
    /// </summary>
    public void showCheckListDialog()
    {
        iTween.MoveTo(checkListDialog, iTween.Hash("y", checkListDialogOldPosition.y + 5f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none,"delay",3.5f, "time", 1f, "oncomplete", "hideCheckListDialog", "oncompletetarget", transform.gameObject));
        checkListDialogShown = true;
    }

    /// <summary>
    /// Waits 1 s, slides the checklist to 5 units below its resting height, then calls
    /// hideDetectedObject.
    /// </summary>
    public void hideCheckListDialog()
    {
        checkListDialogShown = false;
        iTween.MoveTo(checkListDialog, iTween.Hash("y", checkListDialogOldPosition.y - 5f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f, "delay", 1f, "oncomplete", "hideDetectedObject", "oncompletetarget", transform.gameObject));
    }

    /// <summary>
    /// Deactivates the object whose zone started the current progress bar, if one is still
    /// recorded.
    /// </summary>
    public void hideDetectedObject()
    {
        if (hitObject != null)
        {
            hitObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only one zone can run the bar at a time: calls are ignored while hitObject is set, and
    /// hideProgressBar clears it.
    /// </summary>
    public void showProgressBar(GameObject hit)
    {
        Debug.Log("showProgressBar");

        if (hitObject == null)
        {
            progressBar.SetActive(true);
            progressBar.GetComponent<Animation>().Play("ShowProgress");
            hitObject = hit;
            Debug.Log("fab.... ");
        }

    }

    /// <summary>
    /// Shows the checkmark and slides the dialog in; the usual hideObjectiveBar chain slides it out
    /// again.
    /// </summary>
    public void showObjectiveComplete()
    {
        objectiveCheck.SetActive(true);
        iTween.MoveTo(objectiveDialog, iTween.Hash("y", objectiveDialog.transform.position.y + 5f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f, "oncomplete", "hideObjectiveBar", "oncompletetarget", transform.gameObject));
    }

    public void showNextObjective()
    {
    }
    /// <summary>
    /// Slides the dialog down; resetObjective then restores the default sprite and text.
    /// </summary>
    public void hideNextObjective()
    {
        iTween.MoveTo(objectiveDialog, iTween.Hash("y", objectiveDialog.transform.position.y - 5f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f, "oncomplete", "resetObjective", "oncompletetarget", transform.gameObject));
    }

    public void resetObjective()
    {
        objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/objective", typeof(Sprite));

        // Expects the dialog's first child to carry a TextMesh.
        objectiveDialog.transform.GetChild(0).GetComponent<TextMesh>().text = "Current Objective Achieved";
    }

    /// <summary>
    /// Object that started the current progress bar, set by showProgressBar, read by
    /// progressbarFinished and hideDetectedObject, cleared by hideProgressBar.
    /// </summary>
    private GameObject hitObject;
    /// <summary>
    /// Dispatches on hitObject's tag rather than on sender. Each matched object is deactivated so
    /// it cannot trigger again: "startPosition1" starts the start sequence, "endPosition" saves
    /// results and loads the Game Over scene at once, "endPosition1" and "endPosition2" go through
    /// the 4 s end sequence, and the station tags set their flags and show the checkmark.
    /// </summary>
    public void progressbarFinished(GameObject sender)
    {

        if (hitObject.tag == "startPosition")
        {
            startPosition = true;
            hitObject.SetActive(false);
            showObjectiveComplete();
        }

        if (hitObject.tag == "startPosition1")
        {
            Debug.Log("Start Position 1 hit");
            startPosition = true;
            hitObject.SetActive(false);
            truckStartAnimation();
        }

        if (hitObject.tag == "endPosition")
        {
            Debug.Log("Ending tag hit");
            endPosition = true;

            hitObject.SetActive(false);
            setPrefrences();
            animateTruckForEnd();
		}

        if (hitObject.tag == "endPosition1")
        {
            Debug.Log("Ending tag 1 hit");
            endPosition = true;

            hitObject.SetActive(false);
            show1UnloadingDialog();
        }

        if (hitObject.tag == "endPosition2")
        {
            Debug.Log("Ending tag 2 hit");
            endPosition = true;

            hitObject.SetActive(false);
            show2UnloadingDialog();
        }

        if (hitObject.tag == "gasStation")
        {
            gasStation = true;
            hitObject.SetActive(false);
            showObjectiveComplete();
        }
        if (hitObject.tag == "repairShop")
        {
            repairShop = true;
            hitObject.SetActive(false);
            showObjectiveComplete();
        }
        if (hitObject.tag == "sleepingPosition")
        {
            sleepStation = true;
            hitObject.SetActive(false);
            showObjectiveComplete();
        }
        // Always runs last, so hitObject is cleared and the next zone can start the bar.
        hideProgressBar();
    }

    public void hideProgressBar()
    {
        progressBar.SetActive(false);
        progressBar.GetComponent<Animation>().Stop();
        hitObject = null;
    }
    /// <summary>
    /// Maps the saved level to a time limit and life count; for example, level 9 gives 120 s and 3
    /// lives. Levels outside 0 to 15 keep mytime and lifes as they were before Start, and level 0
    /// gets 400 s and 1000 lives.
    /// </summary>
    void setLevelValues()
    {
        switch (PlayerPrefs.GetInt("Level"))
        {
            case 0:
                mytime = 400;
                lifes = 1000;
                break;
            case 1:
                mytime = 45;
                lifes = 5;
                break;
            case 2:
                mytime = 65;
                lifes = 5;
                break;
            case 3:
                mytime = 90;
                lifes = 5;
                break;
            case 4:
                mytime = 90;
                lifes = 5;
                break;

            case 5:
                mytime = 100;
                lifes = 4;
                break;
            case 6:
                mytime = 110;
                lifes = 4;
                break;
            case 7:
                mytime = 120;
                lifes = 4;
                break;
            case 8:
                mytime = 120;
                lifes = 4;
                break;
            case 9:
                mytime = 120;
                lifes = 3;
                break;

            case 10:
                mytime = 120;
                lifes = 3;
                break;
            case 11:
                mytime = 150;
                lifes = 3;
                break;
            case 12:
                mytime = 180;
                lifes = 3;
                break;
            case 13:
                mytime = 180;
                lifes = 2;
                break;

            case 14:
                mytime = 200;
                lifes = 2;
                break;

            case 15:
                mytime = 200;
                lifes = 2;
                break;
        }
    }
}
