/*
 * Runs the end-of-level dialog. Start finds the three child buttons, the two captions and the
 * scene-wide "timeupObject", hides the time-up object, and stores each button's scale.
 * ShowLevelSuccess and ShowLevelFailed choose which caption shows and whether the Next button
 * stays visible. A failed state of 1 instead plays a pop-then-shrink animation on the time-up
 * object. OnEnable replays a grow-in on the buttons, which relies on the references and scales
 * that Start collects.
 */
using UnityEngine;

public class GameOverDialog : MonoBehaviour {

	// Buttons
	public DialogButton HomeButton;
	public DialogButton RestartButton;
	public DialogButton NextButton;
    public TextMesh cash;
    public TextMesh time;
    public TextMesh total_cash;
    private GameObject caption_failed;
    private GameObject caption_levelcomplete;
    private GameObject timeupObject;
    private Vector3 HomeButtonScaleOld;
    private Vector3 RestartButtonScaleOld;
    private Vector3 NextButtonScaleOld;
	
	/// <summary>
	/// Unity runs the first OnEnable before Start, when timeupObject is still null, so the button
	/// animation only plays on later re-enables, after the stored scales exist.
	/// </summary>
	private void OnEnable() {
        if(timeupObject != null)
        {

            AnimateButtons();
        }
	}
	
	// Use this for initialization
	void Start () {
		HomeButton = transform.FindChild("MenuButton").GetComponent<DialogButton>();
		RestartButton = transform.FindChild("RestartButton").GetComponent<DialogButton>();
		NextButton = transform.FindChild("NextButton").GetComponent<DialogButton>();
		// These scales are the targets AnimateButtons grows back to after it collapses each button
		// to zero.
		HomeButtonScaleOld = HomeButton.transform.localScale;
		RestartButtonScaleOld = RestartButton.transform.localScale;
		NextButtonScaleOld = NextButton.transform.localScale;


        caption_failed = transform.FindChild("caption_failed").gameObject;
        caption_levelcomplete = transform.FindChild("caption_levelcomplete").gameObject;
        
        // GameObject.Find only returns active objects, so the time-up object must be active in the
        // scene when this runs; it is hidden straight after.
        timeupObject =  GameObject.Find("timeupObject");
        timeupObject.SetActive(false);
        
    }
	
	/// <summary>
	/// Each button is toggled through its own SetActive. Unity's bool check skips references that
	/// are null or destroyed.
	/// </summary>
	public void Disable() {
		if(HomeButton) HomeButton.SetActive(false);
		if(RestartButton) RestartButton.SetActive(false);
		if(NextButton) NextButton.SetActive(false);
	}
	
	public void Enable() {
		if(HomeButton) HomeButton.SetActive(true);
		if(RestartButton) RestartButton.SetActive(true);
		if(NextButton) NextButton.SetActive(true);
	}
	
	public void SetActive(bool isActive) {
		transform.gameObject.SetActive(isActive);
	}

    public void ShowLevelSuccess()
    {

        caption_failed.SetActive(false);
        caption_levelcomplete.SetActive(true);
        transform.gameObject.SetActive(true);
        NextButton.gameObject.SetActive(true);
        Debug.Log("Level Success: " + GameConstants.levelNo+"   "+GameConstants.totalLevels);
        // levelNo is zero-based, so with totalLevels 10 a levelNo of 9 (the tenth level) hides
        // Next, because no level follows it.
        if (GameConstants.levelNo >= GameConstants.totalLevels-1)
        {
            NextButton.gameObject.SetActive(false);
        }
	}
	
	public void ShowLevelFailed(int state,GameObject targetObject) {
		// State 1 only animates the time-up object; it neither activates the dialog nor freezes
		// time here.
		if (state == 1)
        {
            timeupObject.SetActive(true);
            Vector3 targetScale = timeupObject.transform.localScale;
            timeupObject.transform.eulerAngles = Vector3.zero;
            iTween.PunchScale(timeupObject,iTween.Hash("x",targetScale.x,"y",targetScale.y,"z",1,"time",1f));
            
            // The 2-second delay lets the 1-second punch finish and keeps the object readable
            // before it shrinks away over 0.6 seconds.
            iTween.ScaleTo(timeupObject, iTween.Hash("x", 0, "y", 0, "z", 1, "time", 0.6f,"delay",2,"easetype", iTween.EaseType.easeInBack));
        }
        else
        {

            caption_failed.SetActive(true);
            caption_levelcomplete.SetActive(false);
            SetActive(true);
           // A time scale of 0 halts every time-scaled update while the failed dialog is up.
           Time.timeScale = 0;
        }

		NextButton.gameObject.SetActive(false);
		// Next is hidden on every failure, so Restart is moved into its slot to avoid leaving a
		// gap.
		RestartButton.transform.position = NextButton.transform.position;
	}

    /// <summary>
    /// Shows the failed caption and the dialog without freezing time or touching the buttons.
    /// </summary>
    public void timeoncomplete()
    {
        Debug.Log("OnComplete");
        caption_failed.SetActive(true);
        caption_levelcomplete.SetActive(false);
        transform.gameObject.SetActive(true);
    }
	
	private void AnimateButtons() {
		// Each button is zeroed on x and y, then tweened back to its stored scale over 0.5
		// seconds; easeOutBack overshoots slightly before settling.
		HomeButton.transform.localScale = new Vector3(0,0,1);
		RestartButton.transform.localScale = new Vector3(0,0,1);
		NextButton.transform.localScale = new Vector3(0,0,1);
		iTween.ScaleTo(HomeButton.gameObject, iTween.Hash("x", HomeButtonScaleOld.x, "y", HomeButtonScaleOld.y, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
		iTween.ScaleTo(RestartButton.gameObject, iTween.Hash("x", RestartButtonScaleOld.x, "y", RestartButtonScaleOld.y, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
		iTween.ScaleTo(NextButton.gameObject, iTween.Hash("x", NextButtonScaleOld.x, "y", NextButtonScaleOld.y, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
	}
	
}
