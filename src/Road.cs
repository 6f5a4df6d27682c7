using UnityEngine;

public class Road : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The road moves 0.5 faster than GameController.speed, slower than traffic.
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, transform.position.y-(GameController.speed+0.5f)*Time.deltaTime, gameObject.transform.position.z);
		if(gameObject.transform.position.y <= -7.95f) {
			// 15.9 is twice 7.95, which suggests tiles 7.95 tall and three of them stacked.
			gameObject.transform.position = new Vector3(0, 15.9f, 0);
		}
	}
}
