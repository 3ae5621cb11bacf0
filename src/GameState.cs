/// <summary>
/// GameMenu comes first so that a new MainScript is not running: the main menu shows.
/// </summary>
public enum GameState {
	GameMenu,
	GameRunning,
	GamePaused
}
