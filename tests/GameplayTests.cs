/*
 * Loads the "Game" scene for a chosen level and truck and drives it through HUD buttons, direct
 * calls and frames of 0.1 s. The checks cover wheel torques, the timer's earning tiers, lives,
 * checkpoints, pick points, targets, waypoints and cameras. HudCameraScript on "HUD" is the hub
 * most tests act through, reading its fields and calling its methods.
 */
using UnityEngine;
using Xunit;

public class GameplayTests : EngineTest
{
    /// <summary>
    /// Load already runs one frame, and one more runs here before the HUD is returned.
    /// </summary>
    static HudCameraScript Play(int level, int truck = 1)
    {
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("Truck", truck);
        Load("Game");
        Frames(1);
        return Get<HudCameraScript>("HUD");
    }

    /// <summary>
    /// Finds the child one level below the named object, whether or not that child is active.
    /// </summary>
    static GameObject Child(string parent, string name) { return Find(parent).transform.FindChild(name).gameObject; }
    static WheelCollider Wheel(string truck, int n) { return Child(truck, "WheelCollider" + n).GetComponent<WheelCollider>(); }

    [Fact]
    public void LevelStartActivatesTheChosenTruckAndLevel()
    {
        // Level 3 with truck 2 gives 5 lives and 90 s. Only the first waypoint of Route3 is
        // active, and other levels' missions, targets and routes stay off.
        HudCameraScript h = Play(3, 2);
        Assert.True(Active("Truck2"));
        Assert.False(Active("Truck1") || Active("Truck3") || Active("Truck4"));
        Assert.Same(Find("Truck2"), h.Truck);
        Assert.Equal(5, h.lifes);
        Assert.Equal(90f, h.totalTime);
        Assert.Equal("2D/LevelSelection/Levels Text/l3", Get<SpriteRenderer>("LevelStripSprite").sprite.name);
        Assert.Equal(new Vector3(0, 0, -20), h.Truck.transform.position);
        Assert.True(Child("Route3", "Waypoint1").activeSelf);
        Assert.False(Child("Route3", "Waypoint2").activeSelf);
        Assert.Same(Find("Mission3"), Get<LevelManager>("LevelManager").getCurrentLevel());
        Assert.True(Active("Mission3") && Active("Targets3"));
        Assert.False(Active("Mission2") || Active("Targets2") || Active("Route2"));
        Assert.Equal("Objective: Drive To Point ", Get<TextMesh>("ObjectiveStrip").text);
    }

    [Fact]
    public void TimeRunsDownThroughTheEarningTiersToTimeUp()
    {
        // Earning starts at 200 and drops to 150 after 15 s, 120 after 25 s and 90 after 35 s.
        // Time runs out by 45 s.
        HudCameraScript h = Play(1);
        Assert.Equal(200, h.earning);
        Frames(150);
        Assert.Equal(150, h.earning);
        Assert.Equal(h.timeBarValue, Find("TimeBar").transform.localScale.x);
        Frames(100);
        Assert.Equal(120, h.earning);
        Frames(100);
        Assert.Equal(90, h.earning);
        Assert.Equal("Game", Application.loadedLevelName);
        // A nonzero Earning is planted so the time-up can be seen resetting it to 0.
        PlayerPrefs.SetInt("Earning", 90);
        Frames(100);
        Assert.Equal("Game Over", Application.loadedLevelName);
        Assert.Equal("TimeUp", PlayerPrefs.GetString("GameOver"));
        Assert.Equal(0, PlayerPrefs.GetInt("Earning"));
    }

    [Fact]
    public void DrivingButtonsDriveTheTruckThroughVehicleControl()
    {
        HudCameraScript h = Play(1, 1);
        // Holding Race puts 30 torque on wheels 4, 5, 8 and 9 of truck 1. Releasing it brings
        // torque and HUD speed back to 0.
        Press("RaceButton");
        Frames(2);
        foreach (int n in new[] { 4, 5, 8, 9 }) Assert.Equal(30f, Wheel("Truck1", n).motorTorque);
        Assert.Equal("2D/GamePlay/Race1", Get<SpriteRenderer>("RaceButton").sprite.name);
        Program.Press(false);
        Frames(2);
        Assert.Equal(0f, Wheel("Truck1", 4).motorTorque);
        Assert.Equal(0f, h.vControl.hudSpeed);

        // Nitro doubles the drive torque to 60.
        Press("NitroButton");
        Frames(2);
        Assert.Equal(60f, Wheel("Truck1", 4).motorTorque);
        Program.Press(false);

        // Braking puts 250 on wheel 0 and 500 on wheel 7, cuts drive torque and lights the tail
        // lights until released.
        Press("BrakeButton");
        Frames(2);
        Assert.Equal(250f, Wheel("Truck1", 0).brakeTorque);
        Assert.Equal(500f, Wheel("Truck1", 7).brakeTorque);
        Assert.Equal(0f, Wheel("Truck1", 4).motorTorque);
        Assert.True(Child("Truck1", "TailLights").activeSelf);
        Program.Press(false);
        Frames(2);
        Assert.Equal(0f, Wheel("Truck1", 0).brakeTorque);
        Assert.False(Child("Truck1", "TailLights").activeSelf);

        // The gear button flips direction to −1, so the same Race press gives −30 torque, and it
        // swaps the sprite.
        Click("GearButton");
        Assert.Equal(-1f, h.direction);
        Assert.Equal("2D/GamePlay/Gear2", Get<SpriteRenderer>("GearButton").sprite.name);
        Press("RaceButton");
        Frames(2);
        Assert.Equal(-30f, Wheel("Truck1", 5).motorTorque);
        Program.Press(false);
        Click("GearButton");
        Assert.Equal(1f, h.direction);
        Assert.Equal("2D/GamePlay/Gear1", Get<SpriteRenderer>("GearButton").sprite.name);
    }

    [Fact]
    public void OnlyTrucksOneAndThreeDriveTheRearAxle()
    {
        // Truck 2 drives wheel 4 but leaves wheel 8 at 0, while truck 3 drives wheel 9.
        Play(1, 2);
        Press("RaceButton");
        Frames(2);
        Assert.Equal(30f, Wheel("Truck2", 4).motorTorque);
        Assert.Equal(0f, Wheel("Truck2", 8).motorTorque);
        Play(1, 3);
        Press("RaceButton");
        Frames(2);
        Assert.Equal(30f, Wheel("Truck3", 9).motorTorque);
    }

    [Fact]
    public void DriveScriptRulesForBrakeSteerWheelsAndSounds()
    {
        Play(1, 2);
        GameObject truck = Find("Truck2");
        SimpleDriveScript d = truck.GetComponent<SimpleDriveScript>();
        // Distinct centres of mass make the switch visible: braking moves the rigidbody to the
        // brake centre, and releasing moves it back.
        d.centerOfMass_ = new Vector3(0, 1, 0);
        d.centerOfMass_brake = new Vector3(0, -1, 0);
        truck.GetComponent<VehicleControl>().hudBrake = true;
        Frames(3);
        Assert.Equal(500f, d.brake);
        Assert.Equal(new Vector3(0, -1, 0), truck.GetComponent<Rigidbody>().centerOfMass);
        truck.GetComponent<VehicleControl>().hudBrake = false;
        Frames(3);
        Assert.Equal(new Vector3(0, 1, 0), truck.GetComponent<Rigidbody>().centerOfMass);

        d.steer = 10;
        Frames(1);
        Assert.Equal(10f, Wheel("Truck2", 1).steerAngle);
        // Once a box named "Object002" sits below the truck, wheel 0 reads a steer angle of 0.
        Build(() =>
        {
            GameObject ground = new GameObject("Object002");
            ground.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
            ground.transform.position = new Vector3(0, -5, -20);
        });
        Frames(1);
        Assert.Equal(0f, Wheel("Truck2", 0).steerAngle);

        // 60 rpm is one turn per second, or 360° per second. One 0.1 s frame therefore turns the
        // wheel mesh 36°.
        Wheel("Truck2", 1).rpm = 60;
        float before = Child("Truck2", "Wheel1").transform.localEulerAngles.x;
        Frames(1);
        Assert.Equal(36f, Child("Truck2", "Wheel1").transform.localEulerAngles.x - before, 2);
        Assert.Equal(60f, d.busSpeed);

        AudioSource audio = truck.GetComponent<AudioSource>();
        d.playLifterSound();
        Assert.Equal("Sounds/Hydraulic Lift Up", audio.clip.name);
        Assert.True(audio.isPlaying);
        d.stopLifterSound();
        Assert.False(audio.isPlaying);
        d.playReverseSound();
        Assert.Equal("Sounds/Truck Reversing Sound Effect", audio.clip.name);
        d.stopReverseSound();
        d.playGarbageSound();
        Assert.Equal("Sounds/garbageSound", audio.clip.name);
        // loadNextLevel stores "completed" and shows the dialog named LevelFailedDialog.
        d.loadNextLevel();
        Assert.Equal("completed", PlayerPrefs.GetString("levelState"));
        Assert.True(Active("LevelFailedDialog"));
    }

    [Fact]
    public void PauseLightsAndCameraButtons()
    {
        HudCameraScript h = Play(1);
        Click("LightButton");
        Assert.True(Active("Headlights"));
        Assert.Equal("2D/GamePlay/HeadlightOn", Get<SpriteRenderer>("LightButton").sprite.name);
        Click("LightButton");
        Assert.False(Active("Headlights"));
        Assert.Equal("2D/GamePlay/HeadlightOff", Get<SpriteRenderer>("LightButton").sprite.name);

        // Pausing holds the brake, hides the HUD and freezes mytime across 5 frames.
        // resumeFunction undoes each of these.
        Click("PauseButton");
        Assert.True(h.isPause && Active("PauseMenu") && h.vControl.hudBrake);
        Assert.False(Active("hudObj"));
        float time = h.mytime;
        Frames(5);
        Assert.Equal(time, h.mytime);
        h.resumeFunction();
        Assert.False(h.isPause || Active("PauseMenu") || h.vControl.hudBrake);
        Assert.True(Active("hudObj"));

        // Each call toggles between the outside camera and view and the inside view.
        h.switchCameraFunction();
        Assert.True(Active("OutsideCamera") && Active("OutsideView"));
        Assert.False(Active("InsideView"));
        h.switchCameraFunction();
        Assert.False(Active("OutsideCamera") || Active("OutsideView"));
        Assert.True(Active("InsideView"));
    }

    [Fact]
    public void CrashesCostALifeOnceTheTweensEndAndTheLastEndsTheGame()
    {
        HudCameraScript h = Play(1);
        // The second call comes while the first crash's tweens run and costs nothing, so lives
        // drop only to 4.
        h.consumeLife();
        h.consumeLife();
        Assert.Equal(4, h.lifes);
        Frames(1);
        Assert.Equal(" x 4", Get<TextMesh>("LivesNumber").text);
        Frames(12);
        // After the tweens finish (12 frames), each crash with 13 frames to settle costs a life.
        // Four more take 4 down to 0 and end the game with "Crash".
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal("Game", Application.loadedLevelName);
            h.consumeLife();
            Frames(13);
        }
        Assert.Equal("Game Over", Application.loadedLevelName);
        Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
    }

    /// <summary>
    /// Calls progressBarFinished directly, as the bar's animation would, and then expects both the
    /// bar and the checkpoint to be hidden.
    /// </summary>
    static void Checkpoint(HudCameraScript h, string tag)
    {
        h.showProgressBar(Find(tag + "Checkpoint"));
        Assert.True(Active("ProgressBar") && Get<Animation>("ProgressBar").isPlaying);
        Get<AnimationEventsScript>("ProgressBar").progressBarFinished();
        Assert.False(Active("ProgressBar") || Active(tag + "Checkpoint"));
    }

    [Fact]
    public void CheckpointsSetTheirFlagAndShowObjectiveComplete()
    {
        HudCameraScript h = Play(1);
        Checkpoint(h, "gasStation");
        Assert.True(h.gasStation && Active("ObjectiveCheck"));
        // Eleven frames (1.1 s) move the objective dialog to y = −1 and hide the check mark.
        Frames(11);
        Assert.Equal(-1f, Find("ObjectiveDialog").transform.position.y, 3);
        Assert.False(Active("ObjectiveCheck"));
        Checkpoint(h, "repairShop");
        Checkpoint(h, "sleepingPosition");
        Checkpoint(h, "startPosition");
        Assert.True(h.repairShop && h.sleepStation && h.startPosition);
        Assert.False(h.endPosition);

        h.showGasStationDialog();
        Assert.Equal("2D/Dialogs/GasStation", Get<SpriteRenderer>("ObjectiveDialog").sprite.name);
        h.showLoadingDialog();
        Assert.Equal("2D/Dialogs/Loading", Get<SpriteRenderer>("ObjectiveDialog").sprite.name);
    }

    [Fact]
    public void LoadingCheckpointHidesTheTruckForFourSeconds()
    {
        HudCameraScript h = Play(1);
        Checkpoint(h, "startPosition1");
        Assert.False(Active("Truck1") || Active("hudObj"));
        // The truck and HUD stay hidden at 3.8 s and return by 4.2 s.
        Frames(38);
        Assert.False(Active("Truck1"));
        Frames(4);
        Assert.True(Active("Truck1") && Active("hudObj"));
    }

    [Fact]
    public void EndCheckpointCompletesTheLevel()
    {
        HudCameraScript h = Play(1);
        // The result and earning are stored at once, and the scene changes on the next frame.
        Checkpoint(h, "endPosition");
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
        Assert.Equal(200, PlayerPrefs.GetInt("Earning"));
        Frames(1);
        Assert.Equal("Game Over", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("endPosition1")]
    [InlineData("endPosition2")]
    public void UnloadingCheckpointsHideTheTruckThenEndTheLevel(string tag)
    {
        HudCameraScript h = Play(1);
        // The result is stored at once, but "Game Over" loads only between 3.8 and 4.2 s later,
        // while the truck, HUD and HUD camera stay off.
        Checkpoint(h, tag);
        Assert.Equal("2D/Dialogs/Unloading", Get<SpriteRenderer>("ObjectiveDialog").sprite.name);
        Assert.False(Active("Truck1") || Active("hudObj") || h.HudCamera.enabled);
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
        Frames(38);
        Assert.Equal("Game", Application.loadedLevelName);
        Frames(4);
        Assert.Equal("Game Over", Application.loadedLevelName);
    }

    [Fact]
    public void PickPointsChainToTheLastWhichCompletesTheLevel()
    {
        Play(2, 1);
        GameObject first = Find("PickPoint1"), arrow = Child("Arrows", "ArrowLeft");
        Assert.False(Find("PickPoint2").activeSelf);
        // Moving the truck onto the first pick point destroys it (first == null uses Unity's
        // equality for destroyed objects). The next point is activated, the arrow hidden and the
        // strip text replayed.
        Find("Truck1").transform.position = new Vector3(0, 0, 20);
        Frames(1);
        Assert.True(Active("PickPoint2"));
        Assert.False(arrow.activeSelf);
        Assert.True(first == null);
        Assert.Equal("Objective: reach point 2", Get<TextMesh>("ObjectiveStrip").text);
        Assert.True(Get<Animation>("ObjectiveStrip").isPlaying);
        Assert.Contains("ObjectiveCompletedCallBack() - objective Name PickPoint1", output.ToString());
        // Reaching the second and last point completes the level within one frame.
        Find("Truck1").transform.position = new Vector3(0, 0, 40);
        Frames(1);
        Assert.Equal("Game Over", Application.loadedLevelName);
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
    }

    [Fact]
    public void LevelManagerHearsTriggersAndShowsAFailedLevel()
    {
        Play(1);
        // A trigger carrying only LevelObject still reaches the level manager's trigger callback
        // once the truck overlaps it.
        Build(() =>
        {
            GameObject plain = new GameObject("PlainObjective");
            plain.AddComponent<LevelObject>();
            plain.AddComponent<BoxCollider>().isTrigger = true;
            plain.transform.position = new Vector3(50, 0, 0);
        });
        Find("Truck1").transform.position = new Vector3(50, 0, 0);
        Frames(1);
        Assert.Contains("objectiveTriggerCallBack() - objective Name PlainObjective", output.ToString());
        Get<LevelManager>("LevelManager").levelFailed(null);
        Assert.True(Active("LevelFailedDialog"));
        // Compared with the exact string levelFailed stores.
        Assert.Equal("falied", PlayerPrefs.GetString("levelState"));
        Assert.Same(Find("Truck1").GetComponent<SimpleDriveScript>(), Get<LevelManager>("LevelManager").GetCurrentVehical());
    }

    [Fact]
    public void ArrowTurnsToTheCurrentObjective()
    {
        Play(2, 1);
        Arrow arrow = Get<Arrow>("Arrow");
        Assert.Same(Find("PickPoint1").transform, arrow.target);
        Assert.Equal(5.71f, arrow.transform.eulerAngles.x, 1);
        Find("Truck1").transform.position = new Vector3(0, 0, 20);
        Frames(2);
        Assert.Same(Find("PickPoint2").transform, arrow.target);
        Assert.Equal(2.86f, arrow.transform.eulerAngles.x, 1);
    }

    [Fact]
    public void TargetCountReachesTheLevelTargetAndSetsThePrefs()
    {
        // getNextObjective returns the first active target, so Target2 once Target1 is off.
        HudCameraScript h = Play(3);
        TargetObjectives t = h.tObjectives;
        Assert.Same(Child("Targets3", "Target1").transform, t.getNextObjective());
        Child("Targets3", "Target1").SetActive(false);
        Assert.Same(Child("Targets3", "Target2").transform, t.getNextObjective());
        // Two counts leave level 3's target unmet, and GetString returns "" because the key was
        // never set.
        t.updateCount();
        t.updateCount();
        Frames(1);
        h.checkLevelCompleteFlags();
        Assert.False(t.isTargetAchieved);
        Assert.Equal("", PlayerPrefs.GetString("GameOver"));
        Frames(60);
        Assert.Equal("Game", Application.loadedLevelName);
        // The third count meets the target. "Game Over" loads between 4 and 6 s later.
        t.updateCount();
        Frames(1);
        h.checkLevelCompleteFlags();
        Assert.True(t.isTargetAchieved);
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
        Frames(40);
        Assert.Equal("Game", Application.loadedLevelName);
        Frames(20);
        Assert.Equal("Game Over", Application.loadedLevelName);
    }

    [Fact]
    public void LevelControllerWaypointsAndTextsStayInBounds()
    {
        Play(1);
        LevelController lc = Get<LevelController>("LevelController");
        Assert.Same(Child("Route1", "Waypoint1"), lc.getCurrentWaypoint());
        // Two calls stop the index at 1, keeping it within Route1's two waypoints, and both stay
        // active.
        lc.enableNextObjective();
        lc.enableNextObjective();
        Assert.Equal(1, lc.waypointIndex);
        Assert.True(Child("Route1", "Waypoint2").activeSelf && Child("Route1", "Waypoint1").activeSelf);
        Frames(1);
        Assert.False(lc.isComplete);
        // An index past the end yields null, and the next frame marks the route complete.
        lc.waypointIndex = 2;
        Assert.Null(lc.getCurrentWaypoint());
        Frames(1);
        Assert.True(lc.isComplete);

        lc.initTexts();
        // The next text is handed out once and then reads "", while the current text keeps it.
        Assert.Equal("Drive to Fuel Depot to Get Fuel", lc.getNextText());
        Assert.Equal("", lc.getNextText());
        Assert.Equal("Drive to Fuel Depot to Get Fuel", lc.getCurrentText());
    }

    [Fact]
    public void CamerasFollowTheTruck()
    {
        HudCameraScript h = Play(1);
        Find("Truck1").transform.position = new Vector3(5, 0, 7);
        h.switchCameraFunction();
        Frames(2);
        // The map camera sits 50 above the truck looking straight down. The outside camera shares
        // the truck's x and trails it by 12 on z (7 − 12 = −5).
        Assert.Equal(new Vector3(5, 50, 7), Find("MapCamera").transform.position);
        Assert.Equal(90f, Find("MapCamera").transform.localEulerAngles.x, 0);
        Vector3 cam = Find("OutsideCamera").transform.position;
        Assert.Equal(5f, cam.x, 2);
        Assert.Equal(-5f, cam.z, 2);
    }
}
