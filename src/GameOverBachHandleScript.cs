/*
 * Holds only empty Unity lifecycle methods and changes no state.
 */
using UnityEngine;

public class GameOverBachHandleScript : MonoBehaviour {
	
	void Awake () {
	
	}
	
	void Start () {
		
		
	
	}
	
	void Update () {
		
	}
}
