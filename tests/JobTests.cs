/*
 * Tests the game scripts in-process as if from a fresh install: the constructor wipes saved prefs,
 * resets timeScale and the quit flag, captures console output and loads the scene. Each test
 * drives the game with Program.Command, finds objects by name and checks their flags, widget
 * values, PlayerPrefs and printed lines. Engine, Time and PlayerPrefs are static and PlayerPrefs
 * writes a file in the working directory, so tests run one at a time. One test also launches the
 * example as separate processes to check what lasts from one launch to the next.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job of the scripts, driven through the example's scene and commands.
/// </summary>
public class JobTests {
	
	/// <summary>
	/// Expected at the end of both share messages and as the page the rating button opens.
	/// </summary>
	const string store = "https://play.google.com/store/apps/details?id=com.welnera.junglerrunnertwo";
	/// <summary>
	/// The constructor sends console output here; tests clear its builder to check only what later
	/// commands print.
	/// </summary>
	StringWriter output = new StringWriter();
	
	public JobTests () {
		// Must come before Load, which reads prefs; coins and dates left by an earlier test would
		// otherwise change what the scene does at start.
		PlayerPrefs.DeleteAll();
		// A test may end paused with timeScale 0, and a quit leaves Engine.quit true, so both are
		// reset.
		Time.timeScale = 1;
		Engine.quit = false;
		Console.SetOut(output);
		Program.Load();
	}
	
	static string Background (string button) {
		// Looks under the named button, since Find("Background") would give only the first
		// button's child.
		return Find(button).transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>().spriteName;
	}
	
	/// <summary>
	/// Runs the example as its own app run in folder, types the lines and returns what it printed.
	/// </summary>
	static string Launch (string folder, string lines) {
		// The child's working directory holds its own PlayerPrefs.txt, so launches in one folder
		// share saved values and leave the test's file alone.
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true };
		start.ArgumentList.Add(typeof(Program).Assembly.Location);
		using (Process process = Process.Start(start)) {
			process.StandardInput.Write(lines);
			// Closing input ends Main's read loop, so the app quits and ReadToEnd returns.
			process.StandardInput.Close();
			return process.StandardOutput.ReadToEnd();
		}
	}
	
	static GameState State () {
		return Find("MainScript").GetComponent<MainScript>().gameState;
	}
	
	[Fact]
	public void DailyBonusIsPaidOncePerDate () {
		// A fresh save has no coins or date, so the first load is expected to pay 500 and store
		// today's date as month/day/year.
		Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(DateTime.Now.ToString("MM/dd/yyyy"), PlayerPrefs.GetString("Todaydate"));
		Assert.Equal("500  Coins  Added", Find("DailyTokenLabel").GetComponent<UILabel>().text);
		Assert.Contains("Flurry LogEvent 3DJungleRunner Event", output.ToString());
		// The load frame plus 33 frames (about 1.03 s) in, the token is expected at height 417.92.
		Program.Command("wait 1");
		Assert.Equal(417.92f, Find("DailyCoinsToken").transform.localPosition.y);
		Program.Command("wait 2");
		Assert.True(Find("DailyCoinsToken").active);
		// By now 132 frames (4.125 s) have run since load: the token is hidden and back at its
		// start height.
		Program.Command("wait 1");
		Assert.False(Find("DailyCoinsToken").active);
		Assert.Equal(511.8535f, Find("DailyCoinsToken").transform.localPosition.y);
		// A second load on the same date adds no coins and keeps the token hidden.
		Program.Load();
		Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
		Assert.False(Find("DailyCoinsToken").active);
	}
	
	[Fact]
	public void SoundSwitchIsSavedAndFollowedAtTheNextStart () {
		Program.Command("ClickManager SoundClickBtn");
		Assert.Equal("off", PlayerPrefs.GetString("sound"));
		Assert.Equal("mute_button", Background("PauseSoundButton"));
		Assert.True(Find("Music").GetComponent<AudioSource>().mute);
		// Reloading checks that the saved "off" is applied at start to the menu button and the
		// music.
		Program.Load();
		Assert.Equal("mute_button", Background("SoundBtn"));
		Assert.True(Find("Music").GetComponent<AudioSource>().mute);
		Program.Command("ClickManager PauseClickBtn");
		Assert.Equal("mute_button", Background("PauseSoundButton"));
		Program.Command("ClickManager SoundClickBtn");
		Assert.Equal("on", PlayerPrefs.GetString("sound"));
		Assert.Equal("sound_button", Background("SoundBtn"));
		Assert.False(Find("Music").GetComponent<AudioSource>().mute);
	}
	
	[Fact]
	public void PlayStartsTheRunAndCreatesTheBannerOnce () {
		// Character 2 is saved so that the play log names that character.
		PlayerPrefs.SetInt("ME", 2);
		Program.Command("ClickManager PlayClickBtn");
		Assert.Equal(GameState.GameRunning, State());
		Assert.False(Find("Main_menuHUD").active);
		Assert.True(Find("Game_playHUD").active);
		Assert.False(Find("progressbar").active || Find("multiplyerIcon").active || Find("secondProgressbar").active || Find("secondMultiplyerIcon").active);
		Assert.Contains("AdMob requestInterstital", output.ToString());
		Assert.Contains("AdMob createBanner smartBanner BottomCenter", output.ToString());
		Assert.Contains("AdMob hideBanner False", output.ToString());
		Assert.Contains("User Played With OLIVIA", output.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("Banner"));
		output.GetStringBuilder().Clear();
		Program.Command("ClickManager RestartClickBtn");
		// Runs only the command's own frame; with "Banner" at 1 a restart is expected to unhide
		// the banner without creating another.
		Program.Command("wait 0");
		Assert.DoesNotContain("createBanner", output.ToString());
		Assert.Contains("AdMob hideBanner False", output.ToString());
		// A run that ends during play, without the main menu's quit, leaves "Banner" at 1.
		string folder = Directory.CreateTempSubdirectory().FullName;
		// Each launch is a new process with fresh statics; the second reads the first's saved
		// prefs from the same folder.
		Launch(folder, "ClickManager PlayClickBtn\n");
		Assert.Contains("AdMob createBanner", Launch(folder, "ClickManager PlayClickBtn\n"));
		Directory.Delete(folder, true);
	}
	
	[Fact]
	public void PauseAndResume () {
		// Backgrounding in the menu must neither pause the game nor show the pause HUD.
		Program.Command("background");
		Assert.Equal(GameState.GameMenu, State());
		Assert.False(Find("Game_pauseHUD").active);
		Program.Command("ClickManager PlayClickBtn");
		Program.Command("key escape");
		Assert.Equal(GameState.GamePaused, State());
		Assert.Equal(0, Time.timeScale);
		Assert.True(Find("Game_pauseHUD").active);
		// These 17 frames move real time 0.53 s but game time not at all, so the panel moves on
		// real time alone.
		Program.Command("wait 0.5");
		Assert.Equal(new Vector3(56.9537f, 0, 15.66136f), Find("MovingPanel_GamePauseHUD").transform.localPosition);
		float pausedAt = Find("Game_playHUD").GetComponent<GamePlayBackHandleScript>().pauseTimeValue;
		// Escape while paused must not record a new pause time.
		Program.Command("key escape");
		Assert.Equal(pausedAt, Find("Game_playHUD").GetComponent<GamePlayBackHandleScript>().pauseTimeValue);
		Program.Command("ClickManager ResumeClickBtn");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(GameState.GameRunning, State());
		// After resume the panel is expected back at its built position while the HUD stays on; 5
		// more frames (wait 0.1 plus the command's frame) hide it.
		Program.Command("wait 0.5");
		Assert.Equal(new Vector3(-65.36075f, 0, 0), Find("MovingPanel_GamePauseHUD").transform.localPosition);
		Assert.True(Find("Game_pauseHUD").active);
		Program.Command("wait 0.1");
		Assert.False(Find("Game_pauseHUD").active);
		// Backgrounding during a run pauses it.
		Program.Command("background");
		Assert.Equal(GameState.GamePaused, State());
		Assert.True(Find("Game_pauseHUD").active);
	}
	
	[Fact]
	public void HomeAndRestartReloadTheScene () {
		Program.Command("ClickManager PlayClickBtn");
		Program.Command("ClickManager PauseClickBtn");
		// Restart from pause must reset timeScale to 1 and go straight back to a running game.
		Program.Command("ClickManager RestartClickBtn");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find("Main_menuHUD").active);
		Assert.True(Find("Game_playHUD").active);
		Assert.Equal(GameState.GameRunning, State());
		Program.Command("ClickManager PauseClickBtn");
		Program.Command("ClickManager HomeClickBtn");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Find("Main_menuHUD").active);
		Assert.False(Find("Game_playHUD").active);
		Assert.Equal("LoadAdd", PlayerPrefs.GetString("LoadScreen"));
		Program.Command("ClickManager RestartScreen");
		Assert.True(Find("Game_playHUD").active);
		// SetString stores null as "", so the next check shows HomeScreen setting "LoadAdd" again.
		PlayerPrefs.SetString("LoadScreen", null);
		Program.Command("ClickManager HomeScreen");
		Assert.True(Find("Main_menuHUD").active);
		Assert.Equal("LoadAdd", PlayerPrefs.GetString("LoadScreen"));
	}
	
	[Fact]
	public void GameOverComesAfterOneSecondOfGameTime () {
		Program.Command("ClickManager PlayClickBtn");
		// Only unpaused frames count: 18 before the pause and 18 after resume (1.125 s) are
		// expected to bring game over, while the 65 paused frames add nothing.
		Program.Command("ClickManager CallingGameOver");
		Program.Command("wait 0.5");
		Program.Command("ClickManager PauseClickBtn");
		Program.Command("wait 2");
		Assert.False(Find("Game_overHUD").active);
		Program.Command("ClickManager ResumeClickBtn");
		Program.Command("wait 0.5");
		Assert.False(Find("Game_playHUD").active);
		Assert.True(Find("Game_overHUD").active);
	}
	
	[Fact]
	public void MenuShowsAnInterstitialAndEscapeQuitsAfterOneSecond () {
		output.GetStringBuilder().Clear();
		// Home pressed in the menu is expected to hide the banner and show an interstitial through
		// the second ad service.
		Program.Command("ClickManager HomeClickBtn");
		Assert.Contains("AdMob hideBanner True", output.ToString());
		Assert.Contains("AppLovin ShowInterstitial", output.ToString());
		Program.Command("ClickManager PlayClickBtn");
		// Play requested an interstitial, so going home now displays it.
		Program.Command("ClickManager HomeClickBtn");
		Assert.Contains("AdMob displayInterstital", output.ToString());
		// Escape right after reaching the menu must not quit; a second later it does, leaving
		// "Banner" at 0 and "GameState" empty.
		Program.Command("key escape");
		Assert.False(Engine.quit);
		Program.Command("wait 1");
		Program.Command("key escape");
		Assert.True(Engine.quit);
		Assert.Equal(0, PlayerPrefs.GetInt("Banner"));
		Assert.Equal("", PlayerPrefs.GetString("GameState"));
	}
	
	[Fact]
	public void CharacterSelectShowsPreviewsAndSavesTheChoice () {
		// Saved character 1 should open with its preview, name and selected button shown.
		PlayerPrefs.SetInt("ME", 1);
		Program.Command("ClickManager MeButtonClick");
		Assert.True(Find("chinessCharacter").active && Find("chinessCharacterName").active);
		Assert.False(Find("mainCharacter").active || Find("girlCharacter").active || Find("girlCharacterName").active);
		Assert.Equal("selected_bnt", Find("chinessButton").GetComponent<UISprite>().spriteName);
		// Previewing another character changes the preview but not the save; SelectButton then
		// saves it as 2.
		Program.Command("MeCharacterHUD SelectGirlCharacter");
		Assert.True(Find("girlCharacter").active);
		Assert.False(Find("chinessCharacter").active);
		Assert.Equal(1, PlayerPrefs.GetInt("ME"));
		Program.Command("MeCharacterHUD SelectButton");
		Assert.Equal(2, PlayerPrefs.GetInt("ME"));
		Assert.Equal("selected_bnt", Find("girlButton").GetComponent<UISprite>().spriteName);
		Assert.Equal("unselected_bnt", Find("chinessButton").GetComponent<UISprite>().spriteName);
		Program.Command("ClickManager BackButtonOnMeHUDClick");
		Assert.True(Find("Main_menuHUD").active);
		Assert.False(Find("MeCharacterHUD").active);
		Assert.Equal("LoadAdd", PlayerPrefs.GetString("LoadScreen"));
	}
	
	[Fact]
	public void MissionsShowTheSavedMission () {
		// With no saved mission GetInt gives 0, and the HUD is expected to show mission 1.
		Program.Command("ClickManager MissionBtnClick");
		Assert.False(Find("Main_menuHUD").active);
		Assert.Equal("- 1", Find("MissionNo").GetComponent<UILabel>().text);
		Assert.Equal("Get 100 coins in one run", Find("MissionTxt").GetComponent<UILabel>().text);
		Program.Command("ClickManager BackButtonOnMissionClick");
		Assert.True(Find("Main_menuHUD").active);
		Assert.False(Find("MissionHUD").active);
		// A saved number is shown as is, with its own text and check sprite.
		PlayerPrefs.SetInt("Mission", 10);
		Program.Command("ClickManager MissionBtnClick");
		Assert.Equal("- 10", Find("MissionNo").GetComponent<UILabel>().text);
		Assert.Equal("Get 2000 coins", Find("MissionTxt").GetComponent<UILabel>().text);
		Assert.Equal("box-with-arrow", Find("Checked").GetComponent<UISprite>().spriteName);
	}
	
	[Fact]
	public void SocialRewardIsPaidOnce () {
		Program.Command("ClickManager FbButtonClick");
		// 1500 is the 500 daily bonus plus 1000; a second click pays nothing, and the greyed
		// button survives a reload.
		Assert.Equal(1500, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("FacebookButtonMainMenu"));
		Assert.Equal("fb-desaturat", Background("FbButton"));
		Assert.Contains("OpenURL https://www.facebook.com/drasaria", output.ToString());
		Assert.Contains("Flurry LogEvent Fb button clicked", output.ToString());
		Program.Command("ClickManager FbButtonClick");
		Assert.Equal(1500, PlayerPrefs.GetInt("Coins"));
		Program.Load();
		Assert.Equal("fb-desaturat", Background("FbButton"));
	}
	
	[Fact]
	public void ShopOpens () {
		Program.Command("ClickManager ShopClickBtn");
		Assert.Contains("Flurry LogEvent Shop Button Clicked", output.ToString());
		Assert.False(Find("Main_menuHUD").active);
		Assert.True(Find("ShopHUD").active);
	}
	
	[Fact]
	public void SettingsSlideUpAndBack () {
		Program.Command("ClickManager settinsclick");
		// Seventeen frames pass before each end position is checked.
		Program.Command("wait 0.5");
		Assert.Equal(21.81496f, Find("grid").transform.localPosition.y);
		Assert.Equal(21.81496f, Find("bgGrid").transform.localPosition.y);
		Program.Command("ClickManager settinsclick");
		Program.Command("wait 0.5");
		Assert.Equal(-137.095f, Find("grid").transform.localPosition.y);
		Assert.Equal(-137.095f, Find("bgGrid").transform.localPosition.y);
	}
	
	[Fact]
	public void PowerUpBarsShowUpdateAndHide () {
		Program.Command("ClickManager PlayClickBtn");
		Program.Command("ClickManager showProgressPowerImage magnet");
		Assert.Equal("magnet", Find("multiplyerIcon").GetComponent<UISprite>().spriteName);
		Assert.True(Find("multiplyerIcon").active && Find("progressbar").active);
		// 0.5 keeps the bar; 0.005 is expected to hide the bar and its icon.
		Program.Command("ClickManager progressSliderUpdate 0.5");
		Assert.Equal(0.5f, Find("progressbar").GetComponent<UISlider>().sliderValue);
		Assert.True(Find("progressbar").active);
		Program.Command("ClickManager progressSliderUpdate 0.005");
		Assert.False(Find("multiplyerIcon").active || Find("progressbar").active);
		Program.Command("ClickManager showSecondProgressPowerImage coins");
		Assert.Equal("coins", Find("secondMultiplyerIcon").GetComponent<UISprite>().spriteName);
		Assert.True(Find("secondMultiplyerIcon").active && Find("secondProgressbar").active);
		// The second bar keeps the 0.005 it was given even while being hidden.
		Program.Command("ClickManager secondProgressSliderUpdate 0.005");
		Assert.Equal(0.005f, Find("secondProgressbar").GetComponent<UISlider>().sliderValue);
		Assert.False(Find("secondMultiplyerIcon").active || Find("secondProgressbar").active);
	}
	
	[Fact]
	public void SharingMoreAppsAndRating () {
		// Sharing goes through a Java class whose static calls print as class.method(arguments);
		// more apps and rating only open URLs.
		Program.Command("ClickManager shareButtonWhatsApp");
		Program.Command("ClickManager shareButtonCommon");
		Program.Command("ClickManager MoreApp");
		Program.Command("ClickManager MainMenuRateThisAppClick");
		Assert.Contains("com.melrilin.sharingsdk.MainActivity.whatAppSharing(Hey Friend Download This Awesome 3d Jungle Run 2 Game for Free  Click Here :-    " + store + ")", output.ToString());
		Assert.Contains("com.melrilin.sharingsdk.MainActivity.commomnSharing(Hey Friend Download This Awesome 3d Jungle Run 2 Game for Free  Click Here :-     " + store + ")", output.ToString());
		Assert.Contains("OpenURL http://melrilin.mobi/webmoreapp/games/latestGames.php?packagename=com.common.game", output.ToString());
		Assert.Contains("OpenURL " + store, output.ToString());
	}
}
