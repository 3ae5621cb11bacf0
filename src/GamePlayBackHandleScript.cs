using UnityEngine;

public class GamePlayBackHandleScript : MonoBehaviour {
	
	public ClickManagerScript clickManager;
	public float pauseTimeValue; 
	static bool runStarted;
	
	void Awake () {
	
	}
	
	void Start () {
		
		clickManager.invisibleProgressPowerImage();
		clickManager.invisibleSecondProgressPowerImage();
		
		// The banner is created once per app run. MainMenuBackHandleScript resets the flag to 0 on
		// quit, and the first start of each run does too, as a run can end without that quit. Later
		// loads only unhide it.
		if(!runStarted)
		{
			PlayerPrefs.SetInt("Banner",0);
			runStarted=true;
		}
		if(PlayerPrefs.GetInt("Banner")==0)
		{
			AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter); 
			PlayerPrefs.SetInt("Banner",1);
		}
		AdMobAndroid.hideBanner(false);
		
		SendLogEvents(PlayerPrefs.GetInt("ME"));
		
	}
	
	// Update is called once per frame
	void Update () { 
       
		// GetKey stays true every frame the key is held. The deltaTime check stops repeat pauses
		// while timeScale is 0.
		if (Input.GetKey ("escape") && Time.deltaTime!=0) {
			pauseTimeValue=Time.realtimeSinceStartup;
         	clickManager.PauseClickBtn ();
		}
	}
	
	/// <summary>
	/// index is the saved character number, 0 to 2. Any other value logs nothing.
	/// </summary>
	void SendLogEvents (int index)
	{ 
		if(index==0)
		{
			clickManager.mNerdFlurry.LogEvent("User Played With JOSEPH", false);
		}
		else if(index ==1)
		{
			clickManager.mNerdFlurry.LogEvent("User Played With HONG", false); 
		}
		else if(index==2)
		{
			clickManager.mNerdFlurry.LogEvent("User Played With OLIVIA", false);
		}
	}
}
