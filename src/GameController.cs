/*
 * Runs the race scene. Each frame it moves a marker up a progress track, steers the player car
 * while the pointer is held, shows the static totalScore that cars add to, and turns a gauge
 * needle. When the marker reaches the top, it is reset and slowed, and the stage number goes up;
 * the stage text and an interstitial ad are then shown. Start resets the static speed and
 * totalScore, so every load of the scene begins fresh.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
	public GameObject gMiniCar;
	public GameObject gCar;
	public GameObject gKm;

	public Text txtScore;
	public Text txtStage;

	public static int totalScore;
	public static float speed;
	private float currentTime;
	private bool isMove;
	private float miniCarSpeed;
	private int stageNumber;
	private bool isAddStage;

	private int count_;

	// Use this for initialization
	void Start () {
		// Time.timeScale is global and survives a scene reload, and both the pause button and game
		// over set it to 0.
		Time.timeScale = 1f;
		speed = 5.5f;
		totalScore = 0;
		stageNumber = 1;
		isAddStage = false;
		isMove = false;
		miniCarSpeed = 0.15f;
		txtStage.text = "Stage " + stageNumber;
		StartCoroutine(hideText(false));
		BridgeHelper.setAdVisibility(true, false);
	}
	
	// Update is called once per frame
	void Update () {
		currentTime += Time.deltaTime; 
		moveMiniCar();

		if(Input.GetMouseButtonDown(0))
			isMove = true;

		if(Input.GetMouseButtonUp(0)) {
			isMove = false;
			// Releasing straightens the car that moveCar tilted by ±5 degrees.
			gCar.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f)); 
		}
		if(isMove) moveCar();

		txtScore.text = "Score: " + totalScore;

		// Exact float compare works because MoveTowards lands on the target exactly. Starting at
		// 0.15 and stepping 0.05, the stage goes up twice, then stops; the margin of 0.01 covers
		// float rounding, as 0.15f - 0.05f - 0.05f is 0.05000001f.
		if(gMiniCar.transform.position.y == 2.93f && miniCarSpeed - 0.05f > 0.01f) {
			isAddStage = true;
			gMiniCar.transform.position = new Vector3(-2.23f, -2.31f, -0.2f);
			miniCarSpeed -= 0.05f;
		}

		if(isAddStage) {
			BridgeHelper.setAdVisibility(false, true);
			txtStage.enabled = true;
			stageNumber ++;
			txtStage.text = "Stage " + stageNumber;
			isAddStage = false;
			StartCoroutine(hideText(false));
		}

		rotateKm();
		if(Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel("menuGame");
	}

	/// <summary>
	/// Always called with false, so the stage text is hidden 1.4 seconds of scaled time after it
	/// appears; pausing delays this.
	/// </summary>
	IEnumerator hideText(bool isHide) {
		yield return new WaitForSeconds(1.4f);
		txtStage.enabled = isHide;
	}

	void rotateKm() {
		gKm.transform.eulerAngles += new Vector3(0, 0, Time.deltaTime * -20f);
		// eulerAngles.z reads back in the 0 to 360 range, so -40 reads as 320. At -20 degrees per
		// second the needle sweeps from 320 down past 270 in about 2.5 seconds, then snaps back.
		if(gKm.transform.eulerAngles.z == -90 || (gKm.transform.eulerAngles.z <= 270 && gKm.transform.eulerAngles.z > 90))
			gKm.transform.eulerAngles = new Vector3(0f, 0f, -40f);
	}

	/// <summary>
	/// A pointer left of world x 0 moves the car left at 2 units per second and tilts it 5 degrees;
	/// right does the mirror. Exactly at 0, nothing happens.
	/// </summary>
	void moveCar() {
		count_ ++;
		Vector3 mousePos_ = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if(mousePos_.x < 0) {
			gCar.transform.position = new Vector3(gCar.transform.position.x - 2f * Time.deltaTime, -2.17f, -0.2f);
			gCar.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 5f));
		}
		if(mousePos_.x > 0) {
			gCar.transform.position = new Vector3(gCar.transform.position.x + 2f * Time.deltaTime, -2.17f, -0.2f);
			gCar.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -5f));
		}
	}

	void moveMiniCar() {
		gMiniCar.transform.position = Vector3.MoveTowards(gMiniCar.transform.position, new Vector3(-2.23f, 2.93f, -0.2f), miniCarSpeed*Time.deltaTime);
	}
}
