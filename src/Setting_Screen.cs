/*
 * Runs the settings dialog for sound, music, day/night and control sensitivity. Sound, music and
 * sensitivity are read and written through Game_Controller's ref_Constants. Day/night is written
 * directly to the DayNight preference, the same key MainMenuUI reads. OnEnable loads the slider
 * from the stored value each time the dialog opens, and Set_Sensitivity writes the slider back.
 * Buttons run a coroutine that plays the click sound, waits 0.1 seconds, applies the change and
 * redraws the sprites.
 */
using UnityEngine;
using System.Collections;

public class Setting_Screen : MonoBehaviour {
	public GameObject Sound_btn, Music_btn, Day_btn, Night_btn;
	public Sprite OnSprite, OffSprite, Check, unCheck;
    public UnityEngine.UI.Slider sensitivity_Slider;
	bool enable;

    void OnEnable()
    {
        sensitivity_Slider.value = Singleton<Game_Controller>.Instance.ref_Constants._Get_Sensitivity_Bar();
    }
	// Use this for initialization
	void Start () {
		ChangeSprite ();
		change_day_night_sprite ();
	}
	
    public void Set_Sensitivity()
    {
        Singleton<Game_Controller>.Instance.ref_Constants._Set_Sensitivity_Bar(sensitivity_Slider.value);
    }

    public void ButtonClicked(string name)
	{
        Debug.Log("name is " + name);
		StartCoroutine (butttonClick (name));
	}

	IEnumerator butttonClick(string name){
		Singleton<Game_Controller>.Instance.ref_soundController._BtnSound ();
		yield return new WaitForSeconds (0.1f);
		switch(name)
		{
		case "OK":
			// OK only hides this dialog; nothing is stored at this point.
			this.gameObject.SetActive (false);
			break;
		case "Sound":
			// The value passed to the setter depends on the current status. The sprite is then
			// redrawn from a fresh read, so the icon shows whatever the setter stored.
			if(Singleton<Game_Controller>.Instance.ref_Constants._Get_Sound_Status() == true)
			{
				Singleton<Game_Controller>.Instance.ref_Constants._Set_Sound_Status (1);
			}
			else
			{
				Singleton<Game_Controller>.Instance.ref_Constants._Set_Sound_Status(0);
			}
			ChangeSprite ();
			break;
		case "Music":
			if(Singleton<Game_Controller>.Instance.ref_Constants._Get_Music_Status() == true)
			{
				Singleton<Game_Controller>.Instance.ref_Constants._Set_Music_Status (1);
			}
			else
			{
				Singleton<Game_Controller>.Instance.ref_Constants._Set_Music_Status(0);
			}
			ChangeSprite ();
			break;
		case "Day":
			// 0 means day and 1 means night, matching MainMenuUI.ChangeMode. The main menu icon
			// changes only when its own ChangeMode runs again.
			PlayerPrefs.SetInt ("DayNight", 0);
			change_day_night_sprite ();
			break;
		case "Night":
			PlayerPrefs.SetInt ("DayNight", 1);
			change_day_night_sprite();
			break;
		}
	}
	private void ChangeSprite()
	{
		if (Singleton<Game_Controller>.Instance.ref_Constants._Get_Music_Status () == true) {
			
			Music_btn.GetComponent<UnityEngine.UI.Image> ().sprite = OnSprite;
		} else {
			Music_btn.GetComponent<UnityEngine.UI.Image> ().sprite = OffSprite;
		}
		if (Singleton<Game_Controller>.Instance.ref_Constants._Get_Sound_Status () == true) {

			Sound_btn.GetComponent<UnityEngine.UI.Image> ().sprite = OnSprite;
		} else {
			Sound_btn.GetComponent<UnityEngine.UI.Image> ().sprite = OffSprite;
		}
	}
	void change_day_night_sprite(){
		// An unset DayNight counts as day, so Day is checked on a fresh install.
		if (PlayerPrefs.GetInt ("DayNight", 0) == 0) {
			Day_btn.GetComponent<UnityEngine.UI.Image> ().sprite = Check;
			Night_btn.GetComponent<UnityEngine.UI.Image> ().sprite = unCheck;
		}
		else{
			Night_btn.GetComponent<UnityEngine.UI.Image> ().sprite = Check;
			Day_btn.GetComponent<UnityEngine.UI.Image> ().sprite = unCheck;
		}
	}
}
