/*
 * Main menu screen: wires the menu buttons to their handlers, shows a banner and an interstitial
 * ad unless the remove-ads preference is 1, and opens an exit dialog on the Escape key. A
 * successful purchase reaches StoreSuccessfullEventListener through IAPPlugin's event, or
 * PurchaseSuccessfullEvent for the remove-ads sku. Both store the remove-ads flag under three
 * preference keys, hide the button and destroy the banner, so later launches skip the ads.
 * Time.timeScale is set back to 1 before play, quit and the exit dialog, and slowed by dialogDown.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{

    public Camera HudCamera;

    public GameObject playButton;
    public GameObject moreappsButton;
    public GameObject feedbackButton;
    public GameObject removeAds;
    public GameObject restore;

    public GameObject exitDialog;

    public GameObject exitDialogYesButton;
    public GameObject exitDialogNoButton;

    public AudioClip clip;
    public AudioSource audioSource;

    /// <summary>
    /// Set when the Escape key shows an interstitial, cleared by dialogDown.
    /// </summary>
    public bool isAdShownOnEscape = false;
    RaycastHit hit;
    Ray myRay;

    void OnApplicationQuit()
    {
        Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
    }

    #region Awake
    /// <summary>
    /// Called when the game awakes
    /// </summary>
    void Awake()
    {
        // Passes this object's name to the plugin, so renaming the GameObject changes what the
        // plugin is given.
        IAPPlugin.SetUnityCallbackListener(this.transform.name);

    }

    #endregion
    #region START
    /// <summary>
    /// Called on game start
    /// </summary>
    void Start()
    {
        IAPPlugin.onPurchaseSuccessfullEvent += StoreSuccessfullEventListener;
        // A missing preference reads as 0, so a first launch shows ads; the interstitial is loaded
        // here so that Escape can show it later.
        if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1)
        {
            MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
            MoPubAds.showBanner();
            MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
        }

        playButton.GetComponent<DialogButton>().TouchDown_Click_Event += PlayButton_OnClickListener;
        feedbackButton.GetComponent<DialogButton>().TouchDown_Click_Event += FeedbackButton_OnClickListener;
        moreappsButton.GetComponent<DialogButton>().TouchDown_Click_Event += MoreButton_OnClickListener;
        removeAds.GetComponent<DialogButton>().TouchDown_Click_Event += removeAds_OnClickListener;

        exitDialogYesButton.GetComponent<DialogButton>().TouchDown_Click_Event += Exit_YesButton_OnClickListener;
        exitDialogNoButton.GetComponent<DialogButton>().TouchDown_Click_Event += Exit_NoButton_OnClickListener;

        if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) == 1)
        {
            removeAds.SetActive(false);
        }

        // The restore button is hidden whatever the preference holds.
        restore.SetActive(false);


        GoogleAnalyticsV4.getInstance().LogScreen("MainMenu");
    }
    #endregion
    #region IAP
    /// <summary>
    /// This function calls Plugin to Buy iAP
    /// </summary>
    /// <param name="skuID">This is string contains sku id of the iAP item</param>
    public void IAP(string skuID)
    {
        IAPPlugin.BuyProduct(skuID);
    }

    #endregion
    #region Update
 /// <summary>
    /// Called each frame while the game is loaded
 /// </summary>
    void Update()
    {
        

        // GetKeyDown is true only on the frame the key goes down, so the dialog and the
        // interstitial call come once a press.
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            // Restores normal speed in case dialogDown had slowed the game to 0.2.
            Time.timeScale = 1.0f;
            exitDialog.SetActive(true);
            if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1)
            {
                isAdShownOnEscape = true;
                if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1)
                    MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
            }
        }
    }


    #endregion


    #region Listener Methods

    public void PlayButton_OnClickListener(GameObject sender)
    {
        Time.timeScale = 1.0f;
        audioSource.GetComponent<AudioSource>().Play();
        // Loads the scene at build index 1, after restoring normal time so the level does not
        // start slowed.
        Application.LoadLevel(1);
    }

    public void MoreButton_OnClickListener(GameObject sender)
    {
        audioSource.GetComponent<AudioSource>().Play();
        AGameUtils.moreAppsLink();
    }

    public void FeedbackButton_OnClickListener(GameObject sender)
    {
        audioSource.GetComponent<AudioSource>().Play();
        SendFeedbackMail();
    }

    public void removeAds_OnClickListener(GameObject sender)
    {
        audioSource.GetComponent<AudioSource>().Play();
        if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) == 0)
        {
            Debug.Log("Remove Ads called");
        }
       
    }

    public void restore_OnClickListener(GameObject sender)
    {
        audioSource.GetComponent<AudioSource>().Play();
        if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) == 0)
        {
            Debug.Log("restore called");
        }
    }

    public void StoreSuccessfullEventListener(string sk)
    {

        Debug.Log("StoreSuccessfullEventListener" + PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag));
        // The purchased sku is not checked here, so any successful purchase turns ads off; the
        // GameConstants key is the one Start and the Escape handler read.
        PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
        PlayerPrefs.Save();
        removeAds.SetActive(false);
        PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
        PlayerPrefs.SetInt("RemoveAds", 1);
        PlayerPrefs.Save();
        MoPubAds.destroyBanner();
    }
    /// <summary>
    /// This function is to call SendFeedbackMail() to redirect to Mail Id
    /// </summary>
    public void SendFeedbackMail()
    {
        audioSource.GetComponent<AudioSource>().Play();
        AGameUtils.SendFeedbackMail();
    }

    public void Exit_YesButton_OnClickListener(GameObject sender)
    {
        // Time scale is restored before quitting.
        Time.timeScale = 1.0f;
        Debug.Log("h");
        Application.Quit();
    }

    public void Exit_NoButton_OnClickListener(GameObject sender)
    {
        exitDialog.SetActive(false);
    }

    public void dialogDown()
    {
        // 0.2 makes game time run at a fifth of normal speed until Escape, Play or Exit sets it
        // back to 1.
        Time.timeScale = 0.2f;
        isAdShownOnEscape = false;
    }

    public void PurchaseSuccessfullEvent(string skuId)
    {
        // Only this sku turns ads off; the steps match StoreSuccessfullEventListener except that
        // the button is hidden after the banner is destroyed.
        if (skuId == "ccar_remove_ads")
        {
            Debug.Log("StoreSuccessfullEventListener" + PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag));
            PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
            PlayerPrefs.Save();
            PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
            PlayerPrefs.SetInt("RemoveAds", 1);
            PlayerPrefs.Save();
            MoPubAds.destroyBanner();
            removeAds.SetActive(false);
        }

    }


    #endregion

}
