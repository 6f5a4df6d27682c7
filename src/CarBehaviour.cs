/*
 * Moves one traffic car down the screen at GameController.speed plus 1.5 units per second. Once
 * the car is at or below y 0, it is nudged sideways each frame by its direction. Its x is held
 * within ±1.18. Below y -5.46 the car is destroyed and its score is added to the shared total.
 */
using UnityEngine;

public class CarBehaviour : MonoBehaviour
{	public bool isMoveLeft;
	public bool isMoveRight;
	/// <summary>
	/// 1 drifts toward negative x and -1 toward positive x, because the step is x - dir_ * 0.02.
	/// </summary>
	public int dir_;		// direction < 0 ? right : left
	public int score;
	private bool isMoving;

	void Start ()
	{
		isMoving = false;
		dir_ = 0;
		if(isMoveLeft) dir_ = 1;
		else if(isMoveRight) dir_ = -1;
	}

	void Update ()
	{
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, transform.position.y-(GameController.speed+1.5f)*Time.deltaTime, gameObject.transform.position.z);
		
		// isMoving is cleared after each nudge but set again every frame while y stays at or below
		// 0, so the drift goes on until the car leaves. With dir_ 0, the car is only pulled to z
		// -0.2.
		if(gameObject.transform.position.y <= 0f) isMoving = true;
		if(isMoving) 
		{	
			if(dir_ == 0)
				gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -0.2f), 2f*Time.deltaTime);
			else if(dir_ != 0)
				gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(gameObject.transform.position.x - dir_ * 0.02f, gameObject.transform.position.y, -0.2f), 2f*Time.deltaTime);
			isMoving = false;
		}

		if(gameObject.transform.position.x <= -1.18f) {
			gameObject.transform.position = new Vector3(-1.18f, gameObject.transform.position.y, gameObject.transform.position.z); 
		}
		if(gameObject.transform.position.x >= 1.18f) {
			gameObject.transform.position = new Vector3(1.18f, gameObject.transform.position.y, gameObject.transform.position.z); 
		}
		// Destroy takes effect at the end of the frame, so the score line after it still runs.
		if(gameObject.transform.position.y <= -5.46f) {
			Destroy(gameObject);
			GameController.totalScore += score;
		}
	}

}
