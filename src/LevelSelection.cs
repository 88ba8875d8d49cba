using UnityEngine;

public class LevelSelection : MonoBehaviour {
	
	Vector3 startingPoint;
	
	Vector3 screenPoint;
	
	
	Vector3 offset;
	
	public Camera cam;
	
	Vector3 scanPos;	
	Vector3 diff;
	float oldPoint;
	float dragIncrement;
	bool disableSelection;
	
	private Transform[]LevelsArray;
	public GameObject BackButton;
	public GameObject FlyButton;
	private GameObject HoverSprite ;
	public GameObject LevelLength;
	public GameObject Prefab_LockedBg;
	private GameObject ButtonSoundObject;
    public GameObject LockedDialog;
    public GameObject LockedDialogOkButton;
	
	private SceneSwitcher sceneSwitcher;
	private TextMesh LevelText;
    int unlockedLevels = 3;
	
	
	
	
	void OnEnable()
	{
		CheckLevelStatus();
	}
	
	
    void Start()
    {
		#if !UNITY_EDITOR 
		if(Application.platform == RuntimePlatform.Android)
		{
			if(GameConstants.isAdsEnabled)
	         unlockedLevels = PlayerPrefs.GetInt("unlockedlevels", 0);
		}
		#endif
		
		Debug.Log("Unlocked Levels PerefsSaved="+unlockedLevels);
		sceneSwitcher = GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>();
		ButtonSoundObject = GameObject.Find("ButtonSoundObject");
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -178, -100), transform.position.y, transform.position.z);
        GameConstants.levelNo = 0;


		BackButton.GetComponent<DialogButton>().TouchDown_Click_Event += BackButton_OnClick;
		FlyButton.GetComponent<DialogButton>().TouchDown_Click_Event += SelectButton_OnClick;
		HoverSprite = GameObject.Find("Hover");
		
		LevelLength = GameObject.Find("LevelLength").transform.parent.gameObject;

        unlockAllButton = GameObject.Find("UnlockAllButton").GetComponent<DialogButton>();
        unlockAllButton.TouchDown_Click_Event += UnlockButtons_onClick;

        unlockNowButton = GameObject.Find("UnlockNowButton").GetComponent<DialogButton>();
        unlockNowButton.TouchDown_Click_Event += UnlockButtons_onClick;

        LevelText = GameObject.Find("LevelText").GetComponent<TextMesh>();
		
		LockedDialog = GameObject.Find("LockedDialog");
		LockedDialogOkButton = GameObject.Find("LockedDialogOkButton");
		LockedDialogOkButton.GetComponent<DialogButton>().TouchDown_Click_Event +=  LockedDialogOkButton_OnClick;
		LockedDialog.SetActive(false);
        Transform levelObj;
		for(int i = 0; i< transform.childCount ;i ++ )
		{
            levelObj = transform.FindChild("Level" + (i + 1));
            if(levelObj != null)
            {
                LevelCheck levelCheckScript = levelObj.gameObject.AddComponent<LevelCheck>();
                levelCheckScript.tagging = i;
                if(i > unlockedLevels)
				{
					
					GameObject lockObject = (GameObject)Instantiate(Prefab_LockedBg, Vector3.zero, Quaternion.identity);	
					lockObject.transform.parent = levelCheckScript.transform;
					lockObject.transform.localPosition = new Vector3(0f,0f,0f);
					levelCheckScript.isLocked = true;

                }
                else
                {

                    levelCheckScript.isLocked = false;
                }
			}
		}
		CheckLevelStatus();
		IAPPlugin.onPurchaseSuccessfullEvent += StoreSuccessfullPurchaseEventListener;
	}
	
	void OnDestroy()
	{
		IAPPlugin.onPurchaseSuccessfullEvent -= StoreSuccessfullPurchaseEventListener;
	}
	
	public void CheckLevelStatus()
	{
        if (PlayerPrefs.GetInt("unlocked", 0) == 1)
        {
            if (unlockAllButton != null) unlockAllButton.gameObject.SetActive(false);
            if (unlockNowButton != null) unlockNowButton.gameObject.SetActive(false);
            GameObject[] lockSprites = GameObject.FindGameObjectsWithTag("LockSprite");
            int lockedCount = lockSprites.Length;
            for (int i = 0; i < transform.childCount; i++)
            {
                
                Transform levelObj = transform.FindChild("Level" + (i + 1));
                if(levelObj != null)
                {
                    LevelCheck levelCheckScript = levelObj.gameObject.GetComponent<LevelCheck>();
                    if(levelCheckScript!=null){
                        levelCheckScript.isLocked = false;
                    }
                }
            }

            for (int i = 0; i < lockedCount; i++)
            {
                Destroy(lockSprites[i].gameObject);
            }
        }
	}
	
	private DialogButton unlockAllButton;
	private DialogButton unlockNowButton;
	
	public void UnlockButtons_onClick(GameObject sender) {
		Application.LoadLevel("Store");
	}
	
	
	public void StoreSuccessfullPurchaseEventListener(string productId)
	{
        string prefix=string.Empty;
        Debug.Log("**** Level Selection:  StoreSuccessPurchaseEventListener " + prefix + ".unlockall");
        if (productId == prefix + ".unlockall" || productId == prefix + ".unlockeverything")
        {
            unlockNowButton.gameObject.SetActive(false);
            unlockAllButton.gameObject.SetActive(false);
            PlayerPrefs.SetInt("unlockedlevels", GameConstants.totalLevels);
            PlayerPrefs.SetInt("unlocked", 1);
            PlayerPrefs.Save();


            GameObject[] lockSprites = GameObject.FindGameObjectsWithTag("LockSprite");

            int lockedCount = lockSprites.Length;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform levelObj = transform.FindChild("Level" + (i + 1));
                if(levelObj != null)
                {
                    LevelCheck levelCheckScript = levelObj.gameObject.GetComponent<LevelCheck>();
                    levelCheckScript.isLocked = false;
                }
            }

            for (int i = 0; i < lockedCount; i++)
            {
                Destroy(lockSprites[i].gameObject);
            }
            LockedDialogOkButton_OnClick(LockedDialog);
        }

        if (productId == prefix + ".unlockeverything")
        {
            PlayerPrefs.SetInt("unlockeverything", 1);
            PlayerPrefs.Save();
        }
    }
	
	
	public void LockedDialogOkButton_OnClick(GameObject sender)
	{
		LockedDialog.SetActive(false);
		FlyButton.GetComponent<DialogButton>().SetActive(true);
		BackButton.GetComponent<DialogButton>().SetActive(true);
	}
	
	public void ShowLockedDialog()
	{
		LockedDialog.SetActive(true);
		FlyButton.GetComponent<DialogButton>().SetActive(false);
		BackButton.GetComponent<DialogButton>().SetActive(false);
	}
	
	public void SelectButton_OnClick(GameObject sender)
	{
		ButtonSoundObject.GetComponent<AudioSource>().Play();
		PlayerPrefs.SetInt("Level", GameConstants.levelNo + 1);
		Application.LoadLevel("Game");
	}
	public void BackButton_OnClick(GameObject sender)
	{
		ButtonSoundObject.GetComponent<AudioSource>().Play();
		sceneSwitcher.LoadCarSelectionScene(sceneSwitcher.GetLevelSelectionScene());
	}
	
	void OnMouseDown()
	{
		if(LockedDialog.activeSelf)
		{
			return;
		}
		scanPos = transform.position;
		screenPoint = cam.WorldToScreenPoint(scanPos);
		offset = scanPos - cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		oldPoint = Input.mousePosition.x;
	}
	
	void OnMouseDrag()
	{
		if(LockedDialog.activeSelf)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		if(Mathf.Abs(Input.mousePosition.x - oldPoint) >=1.3f)
		{
			disableSelection = true;
		}
		
		Vector3 curPosition = cam.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = new Vector3(Mathf.Clamp(curPosition.x,LevelLength.transform.GetChild(0).transform.position.x,-100), transform.position.y, transform.position.z);
        OnMouseDown();
	}
	
	
	private RaycastHit[] hits ;
	
	void Update()
	{
		if(Input.GetMouseButtonUp(0))
		{
			if(!LockedDialog.activeSelf)
			{
				GetComponent<BoxCollider>().enabled = false;
				OnMouseUpEvent();
				GetComponent<BoxCollider>().enabled = true;
			}
		}
		
	}
	
	
	void OnMouseUpEvent()
	{
		Ray ray  = cam.ScreenPointToRay(Input.mousePosition);
		oldPoint = Input.mousePosition.x;
		 hits = Physics.RaycastAll(ray);
		for(int i=0;i<hits.Length;i++)
		{
			RaycastHit hit = hits[i];
			
			
			if(hit.collider!=null && hit.collider.tag=="Level" && !disableSelection)
			{
				ButtonSoundObject.GetComponent<AudioSource>().Play();
				if(hit.collider.GetComponent<LevelCheck>().isLocked)
				{
					ShowLockedDialog();
				}
				else
				{
					HoverSprite.transform.parent = hit.collider.transform ;
					HoverSprite.transform.localPosition = new Vector3(0, 0, 0);
					GameConstants.levelNo =(hit.collider.GetComponent<LevelCheck>().tagging);
					LevelText.text = "Level "+(GameConstants.levelNo+1) ;
				}
			}
		}
		disableSelection = false;
	}
}
