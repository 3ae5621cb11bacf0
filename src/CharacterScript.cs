/*
 * Drives a three-character picker. OnEnable shows the model and name of the character stored in
 * ScoreManager and marks its button sprite selected. Each Select method previews one character by
 * activating its model and name and deactivating the other two. SelectButton then saves whichever
 * model is active back to ScoreManager and updates the button sprites. The characters map to the
 * numbers 0 (main), 1 (chiness) and 2 (girl), and OnEnable and SelectButton must use the same
 * mapping.
 */
using UnityEngine;

public class CharacterScript : MonoBehaviour {
	
	public ScoreManager scoreManagerScript;
	public UISprite mainUnselected, chinessUnselected, girlUnselected;
	public GameObject mainCharacter, chinessCharacter, girlCharacter, mainCharacterName, chinessCharacterName, girlCharacterName;

	void Awake () {
	
	}
	
	void Start () {
	
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// A stored number other than 0, 1 or 2 leaves every object and sprite as it was. Only the
	/// chosen button's sprite is set here, so the other two keep whatever sprite they already had.
	/// </summary>
	void OnEnable () {
		
		if(scoreManagerScript.GetCharacterNumber()==0){
			mainCharacter.SetActiveRecursively(true);
			mainCharacterName.SetActiveRecursively(true);
			chinessCharacter.SetActiveRecursively(false);
			chinessCharacterName.SetActiveRecursively(false);
			girlCharacter.SetActiveRecursively(false);
			girlCharacterName.SetActiveRecursively(false);
			mainUnselected.spriteName="selected_bnt";
		}else if(scoreManagerScript.GetCharacterNumber()==1){
			mainCharacter.SetActiveRecursively(false);
			mainCharacterName.SetActiveRecursively(false);
			chinessCharacter.SetActiveRecursively(true);
			chinessCharacterName.SetActiveRecursively(true);
			girlCharacter.SetActiveRecursively(false);
			girlCharacterName.SetActiveRecursively(false);
			chinessUnselected.spriteName="selected_bnt";
		}else if(scoreManagerScript.GetCharacterNumber()==2){
			mainCharacter.SetActiveRecursively(false);
			mainCharacterName.SetActiveRecursively(false);
			chinessCharacter.SetActiveRecursively(false);
			chinessCharacterName.SetActiveRecursively(false);
			girlCharacter.SetActiveRecursively(true);
			girlCharacterName.SetActiveRecursively(true);
			girlUnselected.spriteName="selected_bnt";
		}
		
	}
	
	public void SelectMainCharacter () {
		
		chinessCharacter.SetActiveRecursively(false);
		chinessCharacterName.SetActiveRecursively(false);
		girlCharacter.SetActiveRecursively(false);
		girlCharacterName.SetActiveRecursively(false);
		
		mainCharacter.SetActiveRecursively(true);
		mainCharacterName.SetActiveRecursively(true);
		
	}
	
	public void SelectChinessCharacter () {
		
		chinessCharacter.SetActiveRecursively(true);
		chinessCharacterName.SetActiveRecursively(true);
		girlCharacter.SetActiveRecursively(false);
		girlCharacterName.SetActiveRecursively(false);
		mainCharacter.SetActiveRecursively(false);
		mainCharacterName.SetActiveRecursively(false);
		
	}
	
	public void SelectGirlCharacter () {
		
		chinessCharacter.SetActiveRecursively(false);
		chinessCharacterName.SetActiveRecursively(false);
		girlCharacter.SetActiveRecursively(true);
		girlCharacterName.SetActiveRecursively(true);
		mainCharacter.SetActiveRecursively(false);
		mainCharacterName.SetActiveRecursively(false);
		
	}
	
	public void SelectButton () {
		
		// After any Select method exactly one model is active, so exactly one branch matches. If
		// no model is active, nothing is saved. The girl (2) is tested before chiness (1), so the
		// order of the checks does not follow the numbers.
		if(mainCharacter.active){
			scoreManagerScript.SetCharacter(0);
			mainUnselected.spriteName="selected_bnt";
			girlUnselected.spriteName="unselected_bnt";
			chinessUnselected.spriteName="unselected_bnt";
		}else if(girlCharacter.active){
			scoreManagerScript.SetCharacter(2);
			mainUnselected.spriteName="unselected_bnt";
			girlUnselected.spriteName="selected_bnt";
			chinessUnselected.spriteName="unselected_bnt";
		}else if(chinessCharacter.active){
			scoreManagerScript.SetCharacter(1);
			mainUnselected.spriteName="unselected_bnt";
			girlUnselected.spriteName="unselected_bnt";
			chinessUnselected.spriteName="selected_bnt";
		}
		
	}
}
