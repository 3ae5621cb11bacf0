using UnityEngine;

/// <summary>
/// Keeps the coin total, the chosen character and the mission number in PlayerPrefs.
/// </summary>
public class ScoreManager : MonoBehaviour {
	
	public void SaveCoins (int coins) {
		PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + coins);
	}
	
	public void SetCharacter (int character) {
		PlayerPrefs.SetInt("ME", character);
	}
	
	public int GetCharacterNumber () {
		return PlayerPrefs.GetInt("ME");
	}
	
	public int GetMissionNumber () {
		return PlayerPrefs.GetInt("Mission");
	}
}
