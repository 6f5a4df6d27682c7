/*
 * Sets up the menu's quit confirmation. OK and Cancel start hidden, and Escape or Space shows
 * them. OK quits the app and Cancel hides both again. The banner ad is shown on load.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    public Button btnOk, btnCancel;

    void Start()
    {   
		btnCancel.gameObject.SetActive(false);
		btnOk.gameObject.SetActive(false);
        BridgeHelper.setAdVisibility(true, true);
		btnOk.onClick.AddListener(() =>	{
			print("Quit Application");
			Application.Quit();
		});	

		btnCancel.onClick.AddListener(() => {
			btnOk.gameObject.SetActive(false);
			btnCancel.gameObject.SetActive(false);
		});
    }

    void Update()
    {
    	if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
    	{
    		btnOk.gameObject.SetActive(true);
			btnCancel.gameObject.SetActive(true);
    	}
    }
}
