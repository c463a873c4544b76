/*
 * Loads the Map scene at start, then resets and starts the game through GameManager.
 */
using UnityEngine;

public class Bootloader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.LoadLevel ("Map");
     	GameManager.Instance.ResetGame();
        GameManager.Instance.StartGame();
	}
}
