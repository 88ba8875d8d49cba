/*
 * Builds dialog hierarchies in memory and checks what each dialog component does with them. Each
 * test makes child objects named as the components look them up, adds the component last inside
 * Build, and runs one frame so setup code runs. It then calls the dialog's methods and checks
 * which children are active, what their texts read, and where and how large they are. Frames
 * advance 0.1 s each, so a wait of N frames is N/10 seconds. GameConstants.levelNo and
 * Time.timeScale are static, so a test that changes them leaves that value for the next one.
 */
using UnityEngine;
using Xunit;

public class DialogTests : EngineTest
{
    /// <summary>
    /// Every child gets a TextMesh, so a lookup for text succeeds on any of them. A DialogButton is
    /// added only when asked for. The object is returned so a test can hang further children under
    /// it.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool button = false)
    {
        GameObject go = new GameObject(name);
        // Parenting puts the object among the dialog's children, where the component's name
        // lookups are shown to find it.
        go.transform.parent = parent.transform;
        if (button) go.AddComponent<DialogButton>();
        go.AddComponent<TextMesh>();
        return go;
    }

    [Fact]
    public void GameOverDialogShowsSuccessOrFailure()
    {
        GameOverDialog d = null;
        // Build runs the lambda as a scene load does, so Awake and OnEnable come only after every
        // child below exists.
        Build(() =>
        {
            GameObject root = new GameObject("GameOverDialog");
            foreach (string b in new[] { "MenuButton", "RestartButton", "NextButton" }) Child(root, b, true);
            Child(root, "caption_failed");
            Child(root, "caption_levelcomplete");
            // This object sits at the scene root, not under the dialog, yet the first frame
            // deactivates it, so the dialog reaches it outside its own children.
            new GameObject("timeupObject");
            d = root.AddComponent<GameOverDialog>();
        });
        Frames(1);
        Assert.False(Find("timeupObject").activeSelf);
        // Next is moved to x = 3 so a failed result can be seen moving Restart onto Next's x.
        d.NextButton.transform.position = new Vector3(3, 0, 0);

        // Clicking "Level3" in MenuTests sets levelNo to 2, so 3 is the fourth level and keeps
        // Next, while 14 is the fifteenth and last and hides it.
        GameConstants.levelNo = 3;
        d.ShowLevelSuccess();
        Assert.True(Active("caption_levelcomplete") && Active("NextButton"));
        Assert.False(Active("caption_failed"));
        GameConstants.levelNo = 14;
        d.ShowLevelSuccess();
        Assert.False(Active("NextButton"));

        // With a first argument of 1 the time-up object shows and Restart takes Next's x. Thirty
        // frames (3 s) later the object's x scale has shrunk to 0.
        d.ShowLevelFailed(1, null);
        Assert.True(Active("timeupObject"));
        Assert.Equal(3f, d.RestartButton.transform.position.x);
        Frames(30);
        Assert.Equal(0f, Find("timeupObject").transform.localScale.x, 3);
        // The failed caption appears only once timeoncomplete runs, not when ShowLevelFailed is
        // called.
        d.timeoncomplete();
        Assert.True(Active("caption_failed"));
        Assert.False(Active("caption_levelcomplete"));
        // A first argument of 0 stops time, so timeScale is set back to 1 before more frames are
        // run.
        d.ShowLevelFailed(0, null);
        Assert.Equal(0f, Time.timeScale);
        Time.timeScale = 1;

        d.Disable();
        Assert.False(Active("MenuButton") || Active("RestartButton") || Active("NextButton"));
        d.Enable();
        Assert.True(Active("MenuButton") && Active("RestartButton") && Active("NextButton"));
        // Showing the dialog again starts the buttons at zero x and y scale. Six frames (0.6 s)
        // bring them to full size.
        d.SetActive(false);
        d.SetActive(true);
        Assert.Equal(new Vector3(0, 0, 1), d.HomeButton.transform.localScale);
        Frames(6);
        Assert.Equal(Vector3.one, d.RestartButton.transform.localScale);
    }

    /// <summary>
    /// Checks that each dialog binds the DialogButton found on its named child and that Enable and
    /// Disable switch those children as a group.
    /// </summary>
    [Fact]
    public void PauseObjectiveAndRateDialogsFindTheirParts()
    {
        PauseDialog pause = null;
        ObjectiveDialog objective = null;
        RateUsDialog rate = null;
        Build(() =>
        {
            GameObject p = new GameObject("PauseDialog");
            foreach (string b in new[] { "ResumeButton", "HomeButton", "RestartButton" }) Child(p, b, true);
            pause = p.AddComponent<PauseDialog>();
            GameObject o = new GameObject("ObjectiveDialog");
            Child(o, "CrossButton", true);
            Child(o, "text_objective");
            objective = o.AddComponent<ObjectiveDialog>();
            GameObject r = new GameObject("RateUsDialog");
            Child(r, "RateButton", true);
            Child(r, "RateLaterButton", true);
            rate = r.AddComponent<RateUsDialog>();
        });
        Frames(1);
        Assert.Same(Get<DialogButton>("ResumeButton"), pause.ResumeButton);
        Assert.Same(Get<DialogButton>("HomeButton"), pause.HomeButton);
        Assert.Same(Get<DialogButton>("CrossButton"), objective.CrossButton);
        objective.SetText("Deliver the fuel");
        Assert.Equal("Deliver the fuel", Get<TextMesh>("text_objective").text);
        rate.Disable();
        Assert.False(Active("RateButton") || Active("RateLaterButton"));
        rate.Enable();
        Assert.True(Active("RateButton") && Active("RateLaterButton"));
        pause.SetActive(false);
        objective.SetActive(false);
        rate.SetActive(false);
        Assert.False(Active("PauseDialog") || Active("ObjectiveDialog") || Active("RateUsDialog"));
    }

    /// <summary>
    /// Each Show call writes the texts at once and raises OnCompleteEvent about 3 s (30 frames)
    /// later.
    /// </summary>
    [Fact]
    public void MissionStatDialogSetsTextsAndCompletesThreeSecondsLater()
    {
        MissionStatDialog m = null;
        Build(() =>
        {
            // The tick is a root object, and the dialog hides it on its first frame along with
            // both sprites.
            new GameObject("ObjectiveTick");
            GameObject root = new GameObject("MissionStat");
            // Both sprites hold a child named "text_caption", so the caption is later read through
            // CurrentObjectiveSprite's transform rather than found by name.
            GameObject current = Child(root, "CurrentObjectiveSprite"), next = Child(root, "NextObjectiveSprite");
            Child(current, "text_current");
            Child(current, "text_caption");
            Child(next, "text_next");
            Child(next, "text_caption");
            m = root.AddComponent<MissionStatDialog>();
        });
        int completed = 0;
        // Counts every completion raised, so each later step can check that exactly one more
        // arrived.
        m.OnCompleteEvent += go => completed++;
        Frames(1);
        Assert.False(Active("ObjectiveTick") || Active("CurrentObjectiveSprite") || Active("NextObjectiveSprite"));

        m.ShowObjectiveComplete();
        Assert.Equal("Objective Completed", Find("CurrentObjectiveSprite").transform.FindChild("text_caption").GetComponent<TextMesh>().text);
        Assert.Equal("Good Job...! ", Get<TextMesh>("text_current").text);
        Assert.True(Active("ObjectiveTick"));
        // After 29 frames (2.9 s) nothing has fired. After 2 more (3.1 s) the first event has
        // arrived.
        Frames(29);
        Assert.Equal(0, completed);
        Frames(2);
        Assert.Equal(1, completed);

        m.ShowNextObjective("Get fuel", "Deliver it");
        Assert.Equal("Get fuel", Get<TextMesh>("text_current").text);
        Assert.Equal("Deliver it", Get<TextMesh>("text_next").text);
        // ShowNextObjective shows the next sprite and the tick after 3 s and completes after 6 s,
        // raising the count to 2.
        Frames(30);
        Assert.True(Active("NextObjectiveSprite") && Active("ObjectiveTick"));
        Frames(30);
        Assert.Equal(2, completed);

        m.ShowCurrentObjective("Sleep");
        Assert.Equal("Sleep", Get<TextMesh>("text_current").text);
        Frames(31);
        Assert.Equal(3, completed);
        m.SetNextObjectiveText("Later");
        Assert.Equal("Later", Get<TextMesh>("text_next").text);
    }

    [Fact]
    public void ObjectiveStripShowsEachLevelsObjective()
    {
        // Expected texts for levels 1 to 15, indexed by level − 1. Tabs and trailing spaces are
        // kept because Assert.Equal compares exactly.
        string[] texts =
        {
            "Objective: Drive to shopping mall. ", "Objective: Drive to bank", "Objective: Drive To Point ",
            "Objective:\tDrive to shopping mall.", "Objective: Refuel car. ", "Objective: Drive to home.",
            "Objective:\tDrive to shopping mall, ", "Objective:\tDrive to bank", "Objective:\tRefuel car",
            "Objective:\tDrive to bank", "Objective: Drive to office", "Objective: Drive to hospital pick friend",
            "Objective: Drive to bank", "Objective: Drive to office", "Objective: Drive to shopping mall",
        };
        // The scene is not cleared between levels, so each strip gets its own name. The text
        // variable is declared inside the loop, so each lambda fills its own copy.
        for (int level = 1; level <= 15; level++)
        {
            PlayerPrefs.SetInt("Level", level);
            TextMesh text = null;
            Build(() =>
            {
                GameObject strip = new GameObject("Strip" + level);
                strip.AddComponent<Animation>();
                text = strip.AddComponent<TextMesh>();
                strip.AddComponent<ObjectiveStrip>().textMesh = text;
            });
            Frames(1);
            Assert.Equal(texts[level - 1], text.text);
        }
    }
}
