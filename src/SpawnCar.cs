using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnCar : MonoBehaviour
{
	public GameObject[] gCars;

	public float startWait;
	public float spawnWait;
	public float waveWait;

	List<Vector3> lstV;

	// To instantiate cars, I need three (3) spawn positions

	public float spawnTime = 5.0f;
	public float spawnDelay = 3.0f;
	
	
	void Start ()
	{
		lstV = new List<Vector3>();
		// add spawn position
		lstV.Add(new Vector3(-0.77f, gameObject.transform.position.y, -0.1f));
		lstV.Add(new Vector3(0f, gameObject.transform.position.y, -0.1f));
		lstV.Add(new Vector3(0.77f, gameObject.transform.position.y, -0.1f));

		StartCoroutine(MySpawnCar());
	}
	
	/// <summary>
	/// Spawns traffic in endless waves. After startWait it creates each prefab in gCars in order,
	/// each in a random lane, waits spawnWait between cars and waveWait after each full pass.
	/// </summary>
	IEnumerator MySpawnCar () {
        yield return new WaitForSeconds(startWait);
        while (true) {
            for (int i = 0; i < gCars.Length; i++) {
                // Lanes are picked independently, one chance in three each, so consecutive cars
                // can share a lane.
                Vector3 spawnPos = lstV[Random.Range(0, lstV.Count)];
                Quaternion spawnRotation = Quaternion.identity;
                Instantiate(gCars[i], spawnPos, spawnRotation);
                yield return new WaitForSeconds(spawnWait);
            }
            yield return new WaitForSeconds(waveWait);
        }
	}
	void Spawn() 
	{
		int someCar = Random.Range(0, gCars.Length);
		int somePos = Random.Range(0, lstV.Count);
		Instantiate(gCars[someCar], lstV[somePos], Quaternion.identity);
	}
}
