/*
 * At Start, sets the pause panel's sound button background to the mute or sound sprite, based on
 * the "sound" setting read once.
 */
using UnityEngine;

public class GamePauseBackHandleScript : MonoBehaviour {
	
	public GamePlayBackHandleScript gamePlay;
	public GameObject SoundBtn;
	UISlicedSprite bg;
	
	void Awake () {
	
	}
	
	void Start () {
		bg = SoundBtn.transform.FindChild ("Background").gameObject.GetComponent <UISlicedSprite>();
		
		if(PlayerPrefs.GetString("sound").Equals("off"))
		{
			bg.spriteName="mute_button";
		}
		else
		{
			bg.spriteName="sound_button";
		}
	}
	

	void OnEnable()
	{
	}
	
	void OnDisable()
	{
		
	}
	
	void Update () {
		
	}
}
