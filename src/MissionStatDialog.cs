/*
 * Shows animated objective banners made of a current-objective panel, a next-objective panel and a
 * tick sprite. Start stores their starting positions, scales and the current caption, and Reset
 * puts them back and hides all three, so each Show method begins from the same layout. The Show
 * methods chain iTween animations by naming F1, F2 or F3 as oncomplete callbacks on this object,
 * and a coroutine raises OnCompleteEvent with this GameObject three seconds after its timer
 * starts. Start must run before any Show, Reset or Set call, because every sprite and text field
 * is assigned there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class MissionStatDialog : MonoBehaviour {

    GameObject TickSprite;
    GameObject CurrentObjectiveSprite;
    GameObject NextObjectiveSprite;

    /// <summary>
    /// The saved values are targets for Reset and the base for every tween, so animations measure
    /// from the Start layout rather than from values a running tween has already changed.
    /// </summary>
    Vector3 TickSpritePositionOld;
    Vector3 CurrentObjectiveSpritePositionOld;
    Vector3 NextObjectiveSpritePositionOld;

    Vector3 TickSpriteScaleOld;
    Vector3 CurrentObjectiveSpriteScaleOld;
    Vector3 NextObjectiveSpriteScaleOld;

    TextMesh text_current;
    TextMesh text_next;
    TextMesh text_current_caption;
    TextMesh text_next_caption;
    /// <summary>
    /// Kept because ShowObjectiveComplete overwrites the caption, and Reset writes this saved text
    /// back.
    /// </summary>
    string CurrentObjectiveCaptionOld;

    /// <summary>
    /// Raised by Complete with this dialog's GameObject once the three-second wait ends.
    /// </summary>
    public event Action<GameObject> OnCompleteEvent;
    //audio objective
    public AudioClip objectiveSoundClip;
    AudioSource objectiveAudioSource;

    public GameObject CurrentObjectiveText;
    public GameObject NextObjectiveText;
    void Start()
    {

        // The source is added at runtime. With linear rolloff the volume falls to zero only at
        // 10000 units, so the cue stays audible far from the listener.
        objectiveAudioSource = this.gameObject.AddComponent<AudioSource>();
        objectiveAudioSource.clip = objectiveSoundClip;
        objectiveAudioSource.loop = false;
        objectiveAudioSource.playOnAwake = false;
        objectiveAudioSource.rolloffMode = AudioRolloffMode.Linear; 
        objectiveAudioSource.maxDistance = 10000;
        // GameObject.Find searches the whole scene and returns only active objects, so the tick
        // need not be a child of this dialog but must be active when Start runs.
        TickSprite = GameObject.Find("ObjectiveTick").gameObject;
        CurrentObjectiveSprite = transform.FindChild("CurrentObjectiveSprite").gameObject;
        NextObjectiveSprite = transform.FindChild("NextObjectiveSprite").gameObject;

        // These are world positions, so if the dialog moves after Start, Reset and the MoveTo
        // targets still use where the sprites stood at Start.
        CurrentObjectiveSpritePositionOld = CurrentObjectiveSprite.transform.position;
        CurrentObjectiveSpriteScaleOld = CurrentObjectiveSprite.transform.localScale;

        NextObjectiveSpritePositionOld = NextObjectiveSprite.transform.position;
        NextObjectiveSpriteScaleOld = NextObjectiveSprite.transform.localScale;

        TickSpritePositionOld = TickSprite.transform.position;
        TickSpriteScaleOld = TickSprite.transform.localScale;


        text_current = CurrentObjectiveSprite.transform.FindChild("text_current").GetComponent<TextMesh>();
        text_next = NextObjectiveSprite.transform.FindChild("text_next").GetComponent<TextMesh>();

        // Both panels have a child named text_caption, so each lookup is scoped to its own sprite.
        text_current_caption = CurrentObjectiveSprite.transform.FindChild("text_caption").GetComponent<TextMesh>();
        text_next_caption = NextObjectiveSprite.transform.FindChild("text_caption").GetComponent<TextMesh>();
        CurrentObjectiveCaptionOld = text_current_caption.text;
        

        Reset();


    }

    /// <summary>
    /// Deactivating the object also stops its coroutines, so hiding the dialog before the
    /// three-second wait ends means OnCompleteEvent is never raised.
    /// </summary>
    public void SetActive(bool isActive)
    {
        transform.gameObject.SetActive(isActive);
    }
    public void Reset()
    {
        CurrentObjectiveSprite.transform.position = CurrentObjectiveSpritePositionOld;
        CurrentObjectiveSprite.transform.localScale = CurrentObjectiveSpriteScaleOld;
        NextObjectiveSprite.transform.position = NextObjectiveSpritePositionOld;
        NextObjectiveSprite.transform.localScale = NextObjectiveSpriteScaleOld;

        TickSprite.transform.position = TickSpritePositionOld;
        TickSprite.transform.localScale = TickSpriteScaleOld;
        text_current_caption.text = CurrentObjectiveCaptionOld;
        this.TickSprite.SetActive(false);
        CurrentObjectiveSprite.SetActive(false);
        NextObjectiveSprite.SetActive(false);
    }


    /// <summary>
    /// Reset is not called here, so a panel position left by an earlier MoveTo stays. With a saved
    /// scale of (1,1,1), the panel shrinks to 0.9 by 0.9 over 0.4 s, while the tick grows to an
    /// absolute scale of 1.
    /// </summary>
    public void ShowObjectiveComplete()
    {
        gameObject.SetActive(true);
        CurrentObjectiveSprite.SetActive(true);
        NextObjectiveSprite.SetActive(false);
        text_current_caption.text = "Objective Completed";
        text_current.text = "Good Job...! ";

        iTween.ScaleTo(CurrentObjectiveSprite, iTween.Hash("x", CurrentObjectiveSpriteScaleOld.x - 0.1f, "y", CurrentObjectiveSpriteScaleOld.y - 0.1f, "time", 0.4f, "easetype", iTween.EaseType.easeOutBounce));
        this.TickSprite.SetActive(true);
        iTween.ScaleTo(TickSprite, iTween.Hash("x",1f,"y",1f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutBounce));
        objectiveAudioSource.PlayOneShot(objectiveSoundClip);
        StartCoroutine(Complete(3.0f));
    }
    /// <summary>
    /// The steps run in this order: the current panel shrinks for 0.4 s, F1 shows the tick and
    /// raises the panel after a 1 s delay over 1 s, then F2 shows the next panel and starts the 3 s
    /// timer. OnCompleteEvent therefore fires about 5.4 s after this call.
    /// </summary>
    public void ShowNextObjective(string currentObjectiveText,string NextObjectiveText)
    {
        Reset();
        gameObject.SetActive(true);
        CurrentObjectiveSprite.SetActive(true);
        // iTween calls oncomplete by method name on the target object, so renaming F1 would
        // silently break the chain.
        iTween.ScaleTo(CurrentObjectiveSprite, iTween.Hash("x", CurrentObjectiveSpriteScaleOld.x - 0.1f, "y", CurrentObjectiveSpriteScaleOld.y - 0.1f, "time", 0.4f, "easetype", iTween.EaseType.easeOutBounce,"oncomplete","F1",
            "oncompletetarget",this.gameObject));
        
   
        // Both texts are set at once, but the next panel stays hidden until F2 shows it.
        text_next.text = NextObjectiveText;
        text_current.text = currentObjectiveText;
        objectiveAudioSource.PlayOneShot(objectiveSoundClip);
    }
    /// <summary>
    /// The timer starts here, alongside the tween chain, so OnCompleteEvent fires 3 s after the
    /// call. F3's move ends earlier, at about 0.4 + 1 + 1 = 2.4 s.
    /// </summary>
    public void ShowCurrentObjective(string currentObjectiveText)
    {
        Reset();
        gameObject.SetActive(true);
        CurrentObjectiveSprite.SetActive(true);

        iTween.ScaleTo(CurrentObjectiveSprite, iTween.Hash("x", CurrentObjectiveSpriteScaleOld.x - 0.1f, "y", CurrentObjectiveSpriteScaleOld.y - 0.1f, "time", 0.4f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "F3",
            "oncompletetarget", this.gameObject));
        text_current.text = currentObjectiveText;
        objectiveAudioSource.PlayOneShot(objectiveSoundClip);
        StartCoroutine(Complete(3.0f));
    }

    public void SetCurrentObjectiveText(string text)
    {
        text_current.text = text;
    }
    public void SetNextObjectiveText(string text)
    {
        text_next.text = text;
    }
    public void F1()
    {
        TickSprite.SetActive(true);
        iTween.ScaleTo(TickSprite, iTween.Hash("x", 1f, "y", 1f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutBounce));
        
        // Only y is animated, to the saved world y plus 1.5; x and z keep their current values.
        iTween.MoveTo(CurrentObjectiveSprite, iTween.Hash("y", CurrentObjectiveSpritePositionOld.y+1.5f, "time", 1f, "delay", 1, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "F2", "oncompletetarget", this.gameObject));

    }
    public void F2()
    {
        NextObjectiveSprite.SetActive(true);
        // The next panel shrinks to its saved scale minus 0.1 with an elastic ease over 0.7 s.
        iTween.ScaleTo(NextObjectiveSprite, iTween.Hash("x", NextObjectiveSpriteScaleOld.x-0.1f, "y", NextObjectiveSpriteScaleOld.y-0.1f, "time", 0.7f, "easetype", iTween.EaseType.easeInOutElastic));
        
        
        StartCoroutine(Complete(3.0f));
       objectiveAudioSource.PlayOneShot(objectiveSoundClip);
    }

    public void F3()
    {

         // The target is an absolute scale of 0.5, not one taken from the saved scale.
         iTween.ScaleTo(CurrentObjectiveSprite, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutBounce));

        iTween.MoveTo(CurrentObjectiveSprite, iTween.Hash("y", CurrentObjectiveSpritePositionOld.y + 1.5f, "time", 1f, "delay", 1, "easetype", iTween.EaseType.easeOutBack));

    }



    /// <summary>
    /// WaitForSeconds counts scaled time, so setting Time.timeScale to 0 holds back the event.
    /// </summary>
    IEnumerator Complete(float time)
    {
        yield return new WaitForSeconds(time);
        OnCompleteEvent(this.gameObject);
    }

}
