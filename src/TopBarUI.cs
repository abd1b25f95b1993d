/*
 * Runs the top bar, with gold and gem counters and navigation buttons. While enabled, it
 * subscribes UpdateTopbar to ActionHandler.ref_UpdateUI, so any Store_Inventroy change redraws the
 * counters from PlayerPrefs. After the click sound and a 0.1 second wait, a button either
 * navigates through UIScreens or, for Exit, passes on to MainMenuUI. Every button is ignored while
 * Constants.isDialougeScreen is set.
 */
using UnityEngine;
using System.Collections;

public class TopBarUI : MonoBehaviour {
    public GameObject BackButton;
    public GameObject ExitButton;
    public UnityEngine.UI.Text Gold_text;
    public UnityEngine.UI.Text Gems_Text;

    void OnEnable(){
		ActionHandler.ref_UpdateUI += UpdateTopbar;
	}
    void OnDisable()
    {
        ActionHandler.ref_UpdateUI -= UpdateTopbar;
    }

    public void UpdateTopbar(){
		
		Gold_text.text = PlayerPrefs.GetInt ("Gold", 0).ToString();
		Gems_Text.text = PlayerPrefs.GetInt ("Gems", 0).ToString ();
	}
	void Start () {
		Singleton<Game_Controller>.Instance.ref_TopBarUI = this;
		UpdateTopbar ();
	}

	public void ButtonClicked(string name)
	{
		if (Constants.isDialougeScreen)
			return;
        StartCoroutine (butttonClick (name));
	}

	IEnumerator butttonClick(string name){
		
		Singleton<Game_Controller>.Instance.ref_soundController._BtnSound ();
		yield return new WaitForSeconds (0.1f);
		switch(name)
		{
            case "Back":
                Singleton<Game_Controller>.Instance.ref_UIScreens.BackPressed();
                break;
		case "Setting":
            Singleton<Game_Controller>.Instance.ref_UIScreens.setScreen(2);
			break;
		case "Store":
			// Clearing this flag marks the store as opened from the top bar rather than from Play.
			Singleton<Game_Controller>.Instance.ref_MainMenuUI.menu_store_clicked = false;
			Singleton<Game_Controller>.Instance.ref_UIScreens.setScreen(3);
			break;
		case "IAP":
			Singleton<Game_Controller>.Instance.ref_UIScreens.setScreen(4);
			break;
		case "Exit":
			Singleton<Game_Controller>.Instance.ref_MainMenuUI.ButtonClicked (name);
			break;
		case "MoreApps":
			Application.OpenURL ("https://play.google.com/store/apps/dev?id=1234567890123456789&hl=en");
			break;
		case "Achivements":
			break;
		case "LeaderBoard":
			break;
		}
	}
	/// <summary>
	/// Swaps which of Exit and Back is shown; MainMenuUI calls this each time it is disabled and on
	/// each later enable.
	/// </summary>
	public void ChangeButton()
    {
		if (!ExitButton.activeSelf)
        {
			ExitButton.SetActive(true);
			BackButton.SetActive(false);
		}
        else
        {
			ExitButton.SetActive(false);
			BackButton.SetActive(true);
		}
	}
}
