/*
 * Handles a tap on an in-game button, chosen by typeButton: resume, reload the scene, pause by
 * freezing time, or hide the interstitial ad and open the menu.
 */
using UnityEngine;

public class GameButtonClick : MonoBehaviour {
	public GameObject gPause;
	public int typeButton;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown() {
		switch(typeButton) {
			case 0:
				// Pause sets timeScale to 0, which stops all deltaTime-driven movement.
				Time.timeScale = 1;
				gPause.SetActive(false);
				break;
			case 1:
				Application.LoadLevel(Application.loadedLevel);
				break;
			case 2:
				gPause.SetActive(true);
				Time.timeScale = 0;
				break;
			case 3:
				BridgeHelper.setAdVisibility(false, false);
				Application.LoadLevel("menuGame");
				break;
		}
	}
}
