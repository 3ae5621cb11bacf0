/*
 * When the menu starts, hides the banner and shows an interstitial if one is ready, otherwise an
 * AppLovin one. The back key quits only after the menu has been enabled for 1 s.
 */
using UnityEngine;
using System.Collections;

public class MainMenuBackHandleScript : MonoBehaviour {
	
	bool backValue;
	public ClickManagerScript clickManager;
	
	void Start () {
		AdMobAndroid.hideBanner(true);
		if(AdMobAndroid.isInterstitalReady()) {
			AdMobAndroid.displayInterstital();
		}
		else
		{
			AppLovin.ShowInterstitial();
		}
	}
	
	void OnEnable ()
	{ 
		StartCoroutine("WaitAndEnableBack");
	}
	
	void OnDisable ()
	{
		backValue=false;
	}
	
	IEnumerator WaitAndEnableBack ()
	{
		yield return new WaitForSeconds(1f);
		backValue=true;
	}
	
	void OnApplicationQuit ()
	{
		// Makes GamePlayBackHandleScript create the banner again on the next launch.
		PlayerPrefs.SetInt("Banner",0);
	}

    
	
	void Update(){
		 
		if (Input.GetKey ("escape") && backValue) {
			Application.Quit ();
			backValue=false;
		}
	}
}
