using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

/// <summary>
/// Reward video dialog. If an ad is ready it plays it and pays 100 gold once it is watched to the
/// end; otherwise, or when it is skipped or fails, it shows a failure message.
/// </summary>
public class Video_Screen : MonoBehaviour {

	public UnityEngine.UI.Text heading_Dialouge, description_Dialouge;

	void OnEnable(){
		// Gold is paid by the Finished callback only, once the video has been watched.
		if (Video_Status ()) {
			
				heading_Dialouge.text = "Congrats";
				description_Dialouge.text = "100 Coins Rewarded Succesfully!";
			ShowOptions options = new ShowOptions();
			options.resultCallback = AdCallbackhandler;
			Advertisement.Show("rewardedVideo", options);
		} else {
			heading_Dialouge.text = "Failed";
			description_Dialouge.text = "Video Is Not Available Please Try Again Later Thanks!";
		}
	}


	// Use this for initialization
	void Start () {
	   
	}

	void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

						heading_Dialouge.text = "Congrats";
				description_Dialouge.text = "100 Coins Rewarded Succesfully!";
				Singleton<Game_Controller>.Instance.ref_Store_Inventory.Set_Total_Gold(100);
				Debug.Log("Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
				heading_Dialouge.text = "Failed";
				description_Dialouge.text = "Video Is Not Available Please Try Again Later Thanks!";
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                  
                break;
            case ShowResult.Failed:
				heading_Dialouge.text = "Failed";
				description_Dialouge.text = "Video Is Not Available Please Try Again Later Thanks!";
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }

	public bool Video_Status(){
		if (Advertisement.IsReady ("rewardedVideo")) {
			return true;
		}
		return false;
	}

	public void ButtonClicked(string name)
	{
		StartCoroutine (butttonClick (name));
	}

	IEnumerator butttonClick(string name){

		Singleton<Game_Controller>.Instance.ref_soundController._BtnSound ();
		yield return new WaitForSeconds (0.1f);
		switch(name)
		{
		case "BACK":
			this.gameObject.SetActive (false);
			break;
		}

	}


}
