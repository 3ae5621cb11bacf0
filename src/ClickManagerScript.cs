/*
 * Handles the game's HUD panels: it switches between the main menu, gameplay, pause, game-over,
 * shop, character and mission panels, pauses and resumes through Time.timeScale, mutes audio,
 * shows the power-up progress bars and the daily coin bonus, and starts sharing through an Android
 * class. State that has to survive a reload of the "templeRun" scene is kept in PlayerPrefs.
 * "GameState" set to "restart" makes Start skip the menu, "sound" holds the mute setting, and
 * "Todaydate" and "FacebookButtonMainMenu" gate one-time coin rewards. Timed steps use Invoke,
 * which only advances while Time.timeScale is above zero.
 */
using UnityEngine;

public class ClickManagerScript : MonoBehaviour
{

	public GameObject Main_menuHUD;
	public GameObject Game_playHUD;
	public GameObject Game_pauseHUD;
	public GameObject MovingPanel_GamePauseHUD;
	public GameObject Game_overHUD;
	public GameObject ShopHUD;
	public GameObject SoundBtn;
	public GameObject PauseSoundButton;
	public GameObject grid;
	public GameObject bgGrid;
	public GameObject _progressbar;
	public GameObject _multiplyerIcon;
	public GameObject _secondProgressbar;
	public GameObject _secondMultiplyerIcon;
	public GameObject FbButton;
	public GameObject MeCharacterHUD;
	public GameObject MissionHUD;
	public GameObject Splash;
	public GameObject DailyCoinsToken;
	
	public ScoreManager scoreScript;
	
	AudioSource[] audioSources;
	
	UISlicedSprite bg,PauseSoundBtnBg,LikedFbButtonBg;
	public MainScript _gameStateValue;
	UISprite progressBar_Sprite;
	UISprite secondProgressBar_Sprite;
	UISlider slider;
	UISlider secondSlider;
	UILabel DailyTokenLabel;
	public NerdFlurry mNerdFlurry;
	private bool settingsOpen;
	public static AndroidJavaObject mCurrentActivity = null;
	public static AndroidJavaClass mShareContext;
	
	private string FLURRY_API_KEY = "YOUR_FLURRY_API_KEY";
	
	private  string shareWhatsApp ="Hey Friend Download This Awesome 3d Jungle Run 2 Game for Free  Click Here :-    https://play.google.com/store/apps/details?id=com.welnera.junglerrunnertwo";
	
	private string shareCommon = "Hey Friend Download This Awesome 3d Jungle Run 2 Game for Free  Click Here :-     https://play.google.com/store/apps/details?id=com.welnera.junglerrunnertwo";
	
	void Start ()
	{
		// This must be read before DailyToken can run below, because DailyToken writes to this
		// label.
		DailyTokenLabel=DailyCoinsToken.transform.GetChild(0).gameObject.GetComponent<UILabel>();
		
		mNerdFlurry = new NerdFlurry();    
        mNerdFlurry.StartSession(FLURRY_API_KEY);
		
		mNerdFlurry.LogEvent("3DJungleRunner Event", true);
		
		string today = System.DateTime.Now.ToString("MM/dd/yyyy");
		
		// Grants 500 coins at most once per calendar day by comparing the stored date string with
		// today's date in MM/dd/yyyy form.
		if(!PlayerPrefs.GetString("Todaydate").Equals(today))
		{
			scoreScript.SaveCoins(500);
			DailyToken("500  Coins  Added");
			PlayerPrefs.SetString("Todaydate",today);
		}
		
		// Takes a snapshot of the audio sources that exist now. StartSound and StopSound only
		// touch these, so the sound toggle does not mute sources created later.
		audioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		bg = SoundBtn.transform.FindChild ("Background").gameObject.GetComponent <UISlicedSprite>();
		PauseSoundBtnBg = PauseSoundButton.transform.FindChild ("Background").gameObject.GetComponent <UISlicedSprite>();
		LikedFbButtonBg = FbButton.transform.FindChild ("Background").gameObject.GetComponent <UISlicedSprite>();
		
		progressBar_Sprite = _multiplyerIcon.GetComponent <UISprite> ();
		secondProgressBar_Sprite = _secondMultiplyerIcon.GetComponent <UISprite> ();
		slider = _progressbar.GetComponent <UISlider>();
		secondSlider = _secondProgressbar.GetComponent <UISlider>();
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		mCurrentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		mShareContext = new AndroidJavaClass("com.melrilin.sharingsdk.MainActivity");
		
		
		
		if(PlayerPrefs.GetInt("FacebookButtonMainMenu")==1)
		{
			LikedFbButtonBg.spriteName = "fb-desaturat";
		}
		
		// RestartClickBtn or RestartScreen sets this value before the reload, so a restart goes
		// straight to gameplay instead of the menu.
		if(PlayerPrefs.GetString("GameState").Equals("restart"))
		{
			Main_menuHUD.SetActiveRecursively(false);
			Game_playHUD.SetActiveRecursively(true);
			_gameStateValue.gameState= GameState.GameRunning;
		}
		
		if(PlayerPrefs.GetString("sound").Equals("off"))
		{
			bg.spriteName="mute_button";
			StopSound();
		}
		else
		{
			bg.spriteName="sound_button";
			StartSound();
		}
	}
	
	void OnApplicationPause (bool pause)
	{
		// Only a running game is paused when the app goes to the background. Menus and a game that
		// is already paused are left alone.
		if (pause && _gameStateValue.gameState == GameState.GameRunning) { 
			PauseClickBtn();
		}
	}
	
	public void MoreApp () {
		
		Application.OpenURL ("http://melrilin.mobi/webmoreapp/games/latestGames.php?packagename=com.common.game");
		
	}
	
	void PlayClickBtn()
	{	
		// Requests an interstitial when play starts. MainMenuBackHandleScript.Start shows it on
		// the next menu load if it is ready.
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
		_gameStateValue.gameState= GameState.GameRunning;
		Main_menuHUD.SetActiveRecursively(false);
		Game_playHUD.SetActiveRecursively(true);
	}
	
	public void MeButtonClick()
	{
		Main_menuHUD.SetActiveRecursively(false);
		MeCharacterHUD.SetActiveRecursively(true);
	}
	
	public void BackButtonOnMeHUDClick()
	{
		// Returns to the menu by reloading the scene instead of toggling panels, so Start runs
		// again and reads the stored values.
		PlayerPrefs.SetString("LoadScreen","LoadAdd");
		Application.LoadLevel("templeRun");
	}
	
	public void MissionBtnClick()
	{
		Main_menuHUD.SetActiveRecursively(false);
		MissionHUD.SetActiveRecursively(true);
	}
	public void BackButtonOnMissionClick()
	{
		MissionHUD.SetActiveRecursively(false);
		Main_menuHUD.SetActiveRecursively(true);
	}
	
	public void FbButtonClick()
	{
		// This reward is granted once. The flag set to 1 below blocks a second grant, and Start
		// greys the button on later loads.
		if(PlayerPrefs.GetInt("FacebookButtonMainMenu")==0)
		{
			scoreScript.SaveCoins(1000);
			Application.OpenURL ("https://www.facebook.com/drasaria");
			LikedFbButtonBg.spriteName = "fb-desaturat";
			PlayerPrefs.SetInt("FacebookButtonMainMenu",1);
			
			mNerdFlurry.LogEvent("Fb button clicked to earn 1000 coins", false);
			
		}
	}
	
	void ShopClickBtn ()
   {   
		mNerdFlurry.LogEvent("Shop Button Clicked", false);
		Main_menuHUD.SetActiveRecursively(false);
		ShopHUD.SetActiveRecursively(true);
   }
	
	public void MainMenuRateThisAppClick ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.welnera.junglerrunnertwo");
	}
	
	/// <summary>
	/// Slides both grids together between two y positions over 0.5 s. settingsOpen records which
	/// position was last chosen.
	/// </summary>
	public void settinsclick ()
	{
		if(!settingsOpen)
		{	
			TweenPosition.Begin(bgGrid.gameObject, 0.5f, new Vector3(0, 21.81496f, 0 ));
			TweenPosition.Begin(grid.gameObject, 0.5f, new Vector3(0, 21.81496f, 0 ));
			settingsOpen=true;
		}
		else
		{
			TweenPosition.Begin(bgGrid.gameObject, 0.5f, new Vector3(0, -137.095f, 0 ));
			TweenPosition.Begin(grid.gameObject, 0.5f, new Vector3(0, -137.095f, 0 ));
			settingsOpen=false;			
		}
	}
	
	
	
	
   void SoundClickBtn ()
   {   
		// The sprite name of the menu's sound button holds the current on/off state. Both sound
		// buttons and the stored "sound" value are switched together.
		if(bg.spriteName=="sound_button")
		{
			PlayerPrefs.SetString("sound","off");
			bg.spriteName="mute_button";
			PauseSoundBtnBg.spriteName="mute_button"; 
			StopSound();
		}
		else
		{
			PlayerPrefs.SetString("sound","on");
			bg.spriteName="sound_button";
			PauseSoundBtnBg.spriteName="sound_button"; 
			StartSound();
		} 
   }
	
   public void PauseClickBtn ()
   {
		_gameStateValue.gameState= GameState.GamePaused;
		// Freezes time-scaled movement and Invoke timers until ResumeClickBtn, HomeClickBtn or
		// RestartClickBtn sets the value back to 1.
		Time.timeScale=0;
		Game_pauseHUD.SetActiveRecursively(true);
		TweenPosition.Begin(MovingPanel_GamePauseHUD.gameObject, 0.5f, new Vector3(56.9537f, 0, 15.66136f ));
   }
	
	public void showProgressPowerImage(string power)
	{
		progressBar_Sprite.spriteName = power;
		_multiplyerIcon.SetActiveRecursively(true);
		_progressbar.SetActiveRecursively(true);
	}
	
	public void showSecondProgressPowerImage(string secondpower)
	{
		secondProgressBar_Sprite.spriteName = secondpower;
		_secondMultiplyerIcon.SetActiveRecursively(true);
		_secondProgressbar.SetActiveRecursively(true);
	}
	
	public void invisibleProgressPowerImage()
	{
		_multiplyerIcon.SetActiveRecursively(false);
		_progressbar.SetActiveRecursively(false);
	}
	
	public void invisibleSecondProgressPowerImage()
	{
		_secondMultiplyerIcon.SetActiveRecursively(false);
		_secondProgressbar.SetActiveRecursively(false);
	}
	
	public void progressSliderUpdate(float x)
	{
		slider.sliderValue = x; 
		// Below 0.01 the bar counts as empty, and both the bar and its icon are hidden. For
		// example, 0.005 hides them, while 0.5 only moves the slider. showProgressPowerImage must
		// be called to show them again.
		if(x < 0.01f)
		{
			invisibleProgressPowerImage();
		}
		
	}
	
	public void secondProgressSliderUpdate(float x)
	{
		secondSlider.sliderValue = x;
		if(x < 0.01f)
		{
			invisibleSecondProgressPowerImage();
		}
		
	}
	
	public void shareButtonWhatsApp()
	{
		mShareContext.CallStatic("whatAppSharing",shareWhatsApp); 
	}
	
	public void shareButtonCommon()
	{
		mShareContext.CallStatic("commomnSharing",shareCommon); 		
	}
	
	void HomeClickBtn ()
   {
		// Time.timeScale keeps its value across scene loads, so it is restored before leaving the
		// pause menu. Otherwise the reloaded scene would start frozen.
		Time.timeScale=1; 
		PlayerPrefs.SetString("LoadScreen","LoadAdd");
		PlayerPrefs.SetString("GameState","Home");
		Application.LoadLevel("templeRun");
   } 
	
	void RestartClickBtn ()
	{
		Time.timeScale=1; 
		PlayerPrefs.SetString("GameState","restart");
		Application.LoadLevel("templeRun");
	}
	
	void ResumeClickBtn ()
	{	
		// This is restored first so that the Invoke below can fire. The pause panel slides out
		// over 0.5 s and is deactivated after 0.6 s, once the slide has finished.
		Time.timeScale=1;
		_gameStateValue.gameState= GameState.GameRunning;
		TweenPosition.Begin(MovingPanel_GamePauseHUD.gameObject, 0.5f, new Vector3(-65.36075f, 0f, 0 ));
		Invoke("DisableGamePauseHUD",0.6f);
		
	}
	void DisableGamePauseHUD()
	{
		Game_pauseHUD.SetActiveRecursively(false);
	}
	
	public void CallingGameOver ()
	{
		// Waits 1 s of scaled time before replacing the gameplay panel with the game-over panel.
		Invoke("CallingAfterGameOver",1f);
	}
	
	void CallingAfterGameOver ()
	{
		Game_playHUD.SetActiveRecursively(false);
		Game_overHUD.SetActiveRecursively(true);
	}
	
   void HomeScreen()
	{
		PlayerPrefs.SetString("LoadScreen","LoadAdd");
		PlayerPrefs.SetString("GameState",null);
		Application.LoadLevel("templeRun");
	}

   void RestartScreen()
	{
		PlayerPrefs.SetString("GameState","restart");
		Application.LoadLevel("templeRun");
	}
 
   void StartSound ()
   { 
	foreach (AudioSource a in audioSources) {
			a.mute = false;
		}
		
   }
   
   void StopSound (){
	
		foreach (AudioSource a in audioSources) {
			a.mute = true;
		}
   }
   
   void OnApplicationQuit ()
   {
		PlayerPrefs.SetString("GameState",null);
   }
	
	void DailyToken (string TokenValue)
	{
		// The bonus slides in over 1 s. At 3 s ResetDailyToken slides it back out over 1 s, and at
		// 4 s DeactiveToken hides it.
		DailyCoinsToken.SetActiveRecursively(true);
		DailyTokenLabel.text=TokenValue;
		
		TweenPosition.Begin(DailyCoinsToken, 1f, new Vector3(0, 417.92f, 0 ));
		
		Invoke("ResetDailyToken",3f);
	}
	
	void ResetDailyToken ()
	{
		TweenPosition.Begin(DailyCoinsToken, 1f, new Vector3(0, 511.8535f, 0 ));
		
		Invoke("DeactiveToken",1f);
	}
	
	void DeactiveToken ()
	{
		DailyCoinsToken.SetActiveRecursively(false);
	}
	

}
