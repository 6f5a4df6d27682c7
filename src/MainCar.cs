/*
 * Keeps the player car within x ±1.18 and counts hits. Each trigger entry tilts the car, plays a
 * sound and sets a flag. Update clears the flag by hiding one star from the end of gStar. With
 * totalLife 2, hits hide gStar[2], then [1], then [0]. The third hit brings totalLife to -1, which
 * shows the game-over panel and an ad and freezes time.
 */
using UnityEngine;
using System.Collections;

public class MainCar : MonoBehaviour
{
    public GameObject[] gStar;
    public AudioClip acBGMusic;
    public AudioClip acCollish;
    public AudioClip acWin;
    public AudioClip acLose;
    public GameObject gGameOver;

    private bool isCarCollish;
    private int totalLife = 2;

    void Start () {
        isCarCollish = false;
        audio.volume = 1f;
        // Only the exact string "true", which the menu saves, keeps sound on; any other value
        // mutes.
        if (PlayerPrefs.GetString("Sound") == "true")
        {
            audio.volume = 1f;
        }
        else
        {
            audio.volume = 0f;
        }
    }

    void Update () {
        if(gameObject.transform.position.x <= -1.18f) {
            gameObject.transform.position = new Vector3(-1.18f, gameObject.transform.position.y, gameObject.transform.position.z); 
        }
        if(gameObject.transform.position.x >= 1.18f) {
            gameObject.transform.position = new Vector3(1.18f, gameObject.transform.position.y, gameObject.transform.position.z); 
        }

        if (isCarCollish)
        {
            if (totalLife >= 0)
            {
                gStar[totalLife].SetActive(false);
                totalLife--;
                print("TotalLife: " + totalLife);
                
            }
            isCarCollish = false;
        }
        if (totalLife < 0)
        {
            // Update still runs at timeScale 0, so these three calls repeat every frame after game
            // over.
            BridgeHelper.setAdVisibility(false, true);
            gGameOver.SetActive(true);
            Time.timeScale = 0;
        }
    }

    IEnumerator callGameOver() {
        yield return new WaitForSeconds(1.2f);
        gGameOver.SetActive(true);
    }

    void OnTriggerEnter2D(Collider2D col) {
        gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -25f));
        isCarCollish = true;
        audio.PlayOneShot(acCollish);
        // Each hit starts its own timer, which straightens the car after 0.8 seconds of scaled
        // time.
        StartCoroutine(swingCar());
    }
    IEnumerator swingCar() {
        yield return new WaitForSeconds(0.8f);
        gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
    }
}
