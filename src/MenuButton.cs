using UnityEngine;
using UnityEngine.UI;

public class MenuButton : MonoBehaviour {
	public int typeButton;
	public Sprite sprSoundOn, sprSoundOff;
	public GameObject gSound;
	public Button btnOk, btnCancel;
	private bool isSoundOn;

	// Use this for initialization
	void Start () {
        // Each menu load keeps the player's saved choice, and saves "true" when there is none
        // yet, which MainCar reads in its Start.
        isSoundOn = PlayerPrefs.GetString("Sound") != "false";
        if(typeButton == 3 && !isSoundOn)
            gSound.GetComponent<SpriteRenderer>().sprite = sprSoundOff;
        setSoundnMusic("Sound", ("" + isSoundOn).ToLower());
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnMouseDown () {
		switch(typeButton) {
			case 0:
				Application.LoadLevel("mainGame");
				break;

			case 1:
				btnOk.gameObject.SetActive(true);
				btnCancel.gameObject.SetActive(true);
				break;
            case 2:
                BridgeHelper.rate();
                break;
			case 3:
				isSoundOn = !isSoundOn;
				if(!isSoundOn)
					gSound.GetComponent<SpriteRenderer>().sprite = sprSoundOff;
				else 
					gSound.GetComponent<SpriteRenderer>().sprite = sprSoundOn;
                // bool.ToString gives "True", so it is lowered to match the "true" check in
                // MainCar.
                setSoundnMusic("Sound", ("" + isSoundOn).ToLower());
				break;
		}
	}

    void setSoundnMusic(string key_, string value_)
    {
        PlayerPrefs.SetString(key_, value_);
        PlayerPrefs.Save();
    }
}
