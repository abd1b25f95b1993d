/*
 * Runs the main menu. Awake asks the Admob object's script to preload an interstitial and a
 * rewarded video, sets up Unity Ads, and hides the remove-ads button when the stored removeAds
 * flag is 1. Start registers this menu with the Game_Controller singleton, hides the three dialogs
 * and starts the background music. Each button passes its name to ButtonClicked, whose coroutine
 * plays a click sound, waits 0.1 seconds and then acts. The DayNight preference is shared with
 * Setting_Screen: ChangeMode shows the matching icon and Update grows that icon's fill toward 1
 * every frame.
 */
using UnityEngine;
using System.Collections;

public class MainMenuUI : MonoBehaviour
{
	public GameObject SettingDialouge;
	public GameObject ExitDialouge;
	public GameObject removeAdsButton;
	public GameObject Daily_Panel;
	/// <summary>
	/// Set by OnDisable, so only an enable that follows a disable swaps the top bar buttons again;
	/// the first OnEnable does nothing.
	/// </summary>
	bool enable;
	public GameObject Video_Dialouge;
	public GameObject NightMode,DayMode;
	public UnityEngine.UI.Text modeText;
	[HideInInspector]
	public bool menu_store_clicked;

	void OnEnable () {
		// OnDisable and this branch each call ChangeButton, which toggles the top bar between Exit
		// and Back, so leaving the menu and coming back flips it twice and restores the menu's
		// layout.
		if (enable) {
			Singleton<Game_Controller>.Instance.ref_TopBarUI.ChangeButton();
			enable = false;
			Debug.Log ("OnEnalbe called ");
		}
	}

	void OnDisable(){
		Singleton<Game_Controller>.Instance.ref_TopBarUI.ChangeButton();
		enable = true;	
	
	}
	void Awake(){
		GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().RequestInterstitial ();
		GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().RequestRewardBasedVideo ();

		UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		if (UnityEngine.Advertisements.Advertisement.isSupported) {
			UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		}
		else {
			Debug.Log ("Platform not supported");
		}
		if(PlayerPrefs.HasKey("removeAds"))
		{
			PlayerPrefs.SetInt("removeAds",PlayerPrefs.GetInt("removeAds"));
			if(PlayerPrefs.GetInt("removeAds") == 1)
			{
				removeAdsButton.SetActive(false);
			}
		}
		else
		{

			// On first run, store 0 so the key exists on later launches, and show the button.
			PlayerPrefs.SetInt("removeAds",0);
			removeAdsButton.SetActive(true);
		}


	}
	// Use this for initialization
	void Start () {
		ChangeMode ();
		Singleton<Game_Controller>.Instance.ref_MainMenuUI = this;
		Video_Dialouge.SetActive (false);
		SettingDialouge.SetActive (false);
		ExitDialouge.SetActive (false);
		Singleton<Game_Controller>.Instance.ref_soundController.Play_backGroundMusic ();
	}
	void ShowChart(){
		Debug.Log ("showing chart boost ");
	}

	public void ButtonClicked(string name){
		StartCoroutine (butttonClick (name));
	}
	void showInterstitail(){
		
		GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().show_custom_Video ();

	}

	IEnumerator butttonClick(string name){

		// Exit skips the click sound here because TopBarUI forwards its Exit button to this method
		// after playing its own sound.
		if(name != "Exit")
			Singleton<Game_Controller>.Instance.ref_soundController._BtnSound ();
		yield return new WaitForSeconds (0.1f);
		switch (name) {
		case "Play":
              
			showInterstitail ();
			// Marks the store as reached from Play; TopBarUI clears this flag when its own Store
			// button opens the store.
			menu_store_clicked = true;
			ActionHandler.setUIScreen (3);
			break;
		case "MoreApps":
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
			break;
		case "RateUs":
			   Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.rategame");
			break;
		case "Setting":
			SettingDialouge.SetActive (true);
			break;
		case "FreeCoins":
			GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().show_custom_Video ();
			Video_Dialouge.SetActive (true);
			break;
		case "Exit":
			
			GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().show_custom_Video ();
			ExitDialouge.SetActive (true);
			break;
		case "Daily_Reward":
			GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().show_custom_Video ();
			Daily_Panel.SetActive (true);
			break;
		case "Game_Featured":
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.featuredgame");
			 break;
		case "ShiftMode":
			// An unset DayNight counts as 0 (day). Each press flips it between 0 and 1, then the
			// icons are redrawn.
			if(PlayerPrefs.GetInt ("DayNight", 0) == 0)
			{
				PlayerPrefs.SetInt ("DayNight", 1);
			}
			else
			{
				PlayerPrefs.SetInt ("DayNight", 0);
			}
			ChangeMode();
			break;
		}
	}

	void ChangeMode(){
		if(PlayerPrefs.GetInt ("DayNight", 0) == 0)
		{
			NightMode.SetActive(false);
			// The hidden icon's fill is reset to 0, so it animates in from empty the next time it
			// is shown.
			NightMode.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
			modeText.text = "Day Mode";
			DayMode.SetActive (true);
			Debug.Log("daymode");

		}
		else
		{
			DayMode.SetActive(false);
			DayMode.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
			modeText.text = "Night Mode";
			NightMode.SetActive (true);
		}
	}
	void Update(){
		// Fill grows by 0.5 per second, so an icon goes from 0 to full in about two seconds; Image
		// keeps fillAmount within 0 to 1.
		if(DayMode.activeSelf && DayMode.GetComponent<UnityEngine.UI.Image>().fillAmount <= 1.0f)
			DayMode.GetComponent<UnityEngine.UI.Image>().fillAmount += 0.5f * Time.deltaTime;
		if(NightMode.activeSelf && NightMode.GetComponent<UnityEngine.UI.Image>().fillAmount <= 1.0f)
			NightMode.GetComponent<UnityEngine.UI.Image>().fillAmount += 0.5f * Time.deltaTime;
	}

	IEnumerator CheckForConnection()
	{
		Ping png = new Ping ("8.8.8.8");
		float startTime = Time.time;
		while (Time.time < startTime + 8f)
		{
			yield return new WaitForSeconds(.1f);  
		}
		if (png.isDone)
		{
			print ("Connected!");


		}
		else
		{
			print ("Not Connected!");

		}
		
	}
}
