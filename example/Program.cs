/*
 * Runs the game without a device: Main loads the scene, then reads console lines until input ends
 * or the game quits, and each line becomes one command. Load registers TempleRun as the builder of
 * "templeRun", loads it through the engine and runs one frame. Command changes input, time or a
 * scene object, then always runs one frame and prints every active object. That trailing frame is
 * what lets scripts see held keys and lets Invokes and coroutines come due.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the host's part: builds the scene "templeRun", runs the engine's frames and delivers typed
/// commands, one a line: "object method [number or word]", "key name", "wait seconds", "background".
/// </summary>
public static class Program {
	
	public static void Main () {
		Load();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
		// Input ran out without a quit, so the quit is done here and behaviours still get
		// OnApplicationQuit.
		if (!Engine.quit) Application.Quit();
	}
	
	/// <summary>
	/// Loads "templeRun" and runs the frame in which the scripts start.
	/// </summary>
	public static void Load () {
		// Must be registered before LoadLevel, which looks the name up, clears objects and timers,
		// builds the scene and sends Awake and OnEnable.
		Engine.scenes["templeRun"] = TempleRun;
		Application.LoadLevel("templeRun");
		Engine.Frame();
		Print();
	}
	
	/// <summary>
	/// Carries out one command, then runs a frame and prints the screen.
	/// </summary>
	public static void Command (string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words[0] == "key") {
			// The key is held only for this command's frame: it is added before the frame runs and
			// cleared after it.
			Engine.keys.Add(words[1]);
		}
		else if (words[0] == "wait") {
			// Counts frames, not game time: each step adds 1/32 second, so "wait 1" runs 32 frames
			// and "wait 0.1" runs 4 (at t = 0, 1/32, 2/32 and 3/32), and the command's own frame
			// adds one more. While timeScale is 0 these frames advance real time only.
			for (double t = 0; t < double.Parse(words[1], CultureInfo.InvariantCulture); t += Engine.step) Engine.Frame();
		}
		else if (words[0] == "background") {
			// Pause then resume within one command, before its frame; only behaviours of active
			// objects hear them.
			Engine.Broadcast("OnApplicationPause", true);
			Engine.Broadcast("OnApplicationPause", false);
		}
		else {
			GameObject go = Find(words[0]);
			object value = null;
			float number;
			// A third word becomes a float if it parses in invariant culture, else stays a string:
			// "0.5" gives 0.5f, "magnet" gives "magnet"; with two words the method gets null.
			if (words.Length > 2) value = float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : words[2];
			if (go == null) Console.WriteLine("No object " + words[0]);
			else go.SendMessage(words.Length > 1 ? words[1] : "", value);
		}
		Engine.Frame();
		Engine.keys.Clear();
		Print();
	}
	
	/// <summary>
	/// The first object of the scene with that name, or null.
	/// </summary>
	public static GameObject Find (string name) {
		// The first match in creation order: each button has a child named "Background", so this
		// reaches only the first of them.
		return Engine.objects.Find(o => o.name == name);
	}
	
	/// <summary>
	/// Each active object with its sprite name, label text or slider value, and its position where
	/// not zero.
	/// </summary>
	static void Print () {
		foreach (GameObject go in Engine.objects) {
			if (!go.active) continue;
			UISprite sprite = go.GetComponent<UISprite>();
			UILabel label = go.GetComponent<UILabel>();
			UISlider slider = go.GetComponent<UISlider>();
			Vector3 p = go.transform.localPosition;
			string indent = "  ";
			// Two spaces plus two per ancestor: the Background under PauseSoundButton,
			// MovingPanel_GamePauseHUD and Game_pauseHUD gets eight.
			for (Transform t = go.transform.parent; t != null; t = t.parent) indent += "  ";
			// Uses each object's own flag only, and shows the position when any coordinate is
			// nonzero.
			Console.WriteLine(indent + go.name + (sprite != null ? " [" + sprite.spriteName + "]" : "") + (label != null ? " \"" + label.text + "\"" : "")
				+ (slider != null ? " " + slider.sliderValue : "") + (p.x != 0 || p.y != 0 || p.z != 0 ? " at (" + p.x + ", " + p.y + ", " + p.z + ")" : ""));
		}
		Console.WriteLine("--");
	}
	
	static GameObject Make (string name, GameObject parent, bool active) {
		GameObject go = new GameObject(name);
		// Set while the object holds only its Transform, so switching it off reaches no behaviour;
		// behaviours added afterwards start inactive without hearing OnDisable.
		go.active = active;
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}
	
	/// <summary>
	/// A button: the object and its child "Background" with a UISlicedSprite.
	/// </summary>
	static GameObject Button (string name, GameObject parent) {
		GameObject button = Make(name, parent, parent.active);
		Make("Background", button, parent.active).AddComponent<UISlicedSprite>();
		return button;
	}
	
	/// <summary>
	/// The scene "templeRun", wired as the editor wires it: the main menu active, every other HUD not.
	/// </summary>
	public static void TempleRun () {
		GameObject manager = Make("ClickManager", null, true);
		ClickManagerScript click = manager.AddComponent<ClickManagerScript>();
		ScoreManager score = click.scoreScript = Make("ScoreManager", null, true).AddComponent<ScoreManager>();
		click._gameStateValue = Make("MainScript", null, true).AddComponent<MainScript>();
		Make("Music", null, true).AddComponent<AudioSource>();
		
		GameObject menu = click.Main_menuHUD = Make("Main_menuHUD", null, true);
		menu.AddComponent<MainMenuBackHandleScript>().clickManager = click;
		click.SoundBtn = Button("SoundBtn", menu);
		click.FbButton = Button("FbButton", menu);
		click.grid = Make("grid", menu, true);
		click.bgGrid = Make("bgGrid", menu, true);
		click.grid.transform.localPosition = click.bgGrid.transform.localPosition = new Vector3(0, -137.095f, 0);
		
		// Every HUD but the menu starts off with its children, so their behaviours get no Awake at
		// load and no Start until switched on.
		GameObject play = click.Game_playHUD = Make("Game_playHUD", null, false);
		GamePlayBackHandleScript playScript = play.AddComponent<GamePlayBackHandleScript>();
		playScript.clickManager = click;
		(click._progressbar = Make("progressbar", play, false)).AddComponent<UISlider>();
		(click._multiplyerIcon = Make("multiplyerIcon", play, false)).AddComponent<UISprite>();
		(click._secondProgressbar = Make("secondProgressbar", play, false)).AddComponent<UISlider>();
		(click._secondMultiplyerIcon = Make("secondMultiplyerIcon", play, false)).AddComponent<UISprite>();
		
		GameObject pause = click.Game_pauseHUD = Make("Game_pauseHUD", null, false);
		GamePauseBackHandleScript pauseScript = pause.AddComponent<GamePauseBackHandleScript>();
		pauseScript.gamePlay = playScript;
		click.MovingPanel_GamePauseHUD = Make("MovingPanel_GamePauseHUD", pause, false);
		click.MovingPanel_GamePauseHUD.transform.localPosition = new Vector3(-65.36075f, 0, 0);
		// One object serves as both the pause script's SoundBtn and the click manager's
		// PauseSoundButton.
		pauseScript.SoundBtn = click.PauseSoundButton = Button("PauseSoundButton", click.MovingPanel_GamePauseHUD);
		
		click.Game_overHUD = Make("Game_overHUD", null, false);
		click.Game_overHUD.AddComponent<GameOverBachHandleScript>();
		click.ShopHUD = Make("ShopHUD", null, false);
		click.Splash = Make("Splash", null, false);
		
		GameObject me = click.MeCharacterHUD = Make("MeCharacterHUD", null, false);
		CharacterScript character = me.AddComponent<CharacterScript>();
		character.scoreManagerScript = score;
		character.mainCharacter = Make("mainCharacter", me, false);
		character.chinessCharacter = Make("chinessCharacter", me, false);
		character.girlCharacter = Make("girlCharacter", me, false);
		character.mainCharacterName = Make("mainCharacterName", me, false);
		character.chinessCharacterName = Make("chinessCharacterName", me, false);
		character.girlCharacterName = Make("girlCharacterName", me, false);
		character.mainUnselected = Make("mainButton", me, false).AddComponent<UISprite>();
		character.chinessUnselected = Make("chinessButton", me, false).AddComponent<UISprite>();
		character.girlUnselected = Make("girlButton", me, false).AddComponent<UISprite>();
		
		GameObject mission = click.MissionHUD = Make("MissionHUD", null, false);
		MissionScript missionScript = mission.AddComponent<MissionScript>();
		missionScript.scoreManagerScript = score;
		missionScript.MissionNo = Make("MissionNo", mission, false).AddComponent<UILabel>();
		missionScript.MissionTxt = Make("MissionTxt", mission, false).AddComponent<UILabel>();
		missionScript.Checked = Make("Checked", mission, false).AddComponent<UISprite>();
		
		click.DailyCoinsToken = Make("DailyCoinsToken", null, false);
		click.DailyCoinsToken.transform.localPosition = new Vector3(0, 511.8535f, 0);
		Make("DailyTokenLabel", click.DailyCoinsToken, false).AddComponent<UILabel>();
	}
}
