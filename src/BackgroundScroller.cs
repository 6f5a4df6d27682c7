using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps a fixed set of background copies stacked vertically and moves each one to the top once it
/// scrolls off the bottom, so the road looks endless.
/// </summary>
public class BackgroundScroller : MonoBehaviour
{
	public float speed;							// Speed we want the background to scroll
	public int background_count;				// Desired number of instantiated backgrounds
	public float background_height;				// The height of the background, to appropriately know when to reset the background position
	public List<Sprite> lstBackground;
	public GameObject gBG;
	private List<GameObject> lstBG;

	void Start()
	{
		lstBG = new List<GameObject>();
		// Three copies are always created, so background_count should be 3 for the wrap distance
		// to match.
		for(int i = 0; i < 3; i++)
		{	
			GameObject tmpBG = Instantiate(gBG, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			lstBG.Add(tmpBG);
		}

		int bgIndex = Random.Range(0, lstBackground.Count);
		for(int i = 0; i < lstBG.Count; i++)
		{
			lstBG[i].GetComponent<SpriteRenderer>().sprite = lstBackground[bgIndex];
		}
		lstBG[0].transform.position = new Vector3(0, 0, 0);
		// Copies sit 8 units apart, so background_height should be 8 for the stack to have no
		// gaps.
		lstBG[1].transform.position = new Vector3(0, 8f, 0);
		lstBG[2].transform.position = new Vector3(0, 16f, 0);
	}

	void moveBG()
	{
		for(int i = 0; i < lstBG.Count; i++)
		{
			lstBG[i].transform.Translate(Vector3.down * speed * Time.deltaTime);
			Vector3 tmpV = lstBG[i].transform.position;
			if(tmpV.y < -background_height) 
			{	
				// With height 8 and count 3, a copy at y -8.1 jumps to 15.9, back on top of the
				// stack.
				tmpV.y += background_height*background_count;
				lstBG[i].transform.position = tmpV;
			}
		}
	}

	void Update()
	{
		moveBG();
	}
}
