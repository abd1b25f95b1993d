using UnityEngine;

/// <summary>
/// Flags shared by the store scripts, and the settings saved in PlayerPrefs. For sound and music the
/// saved value 0 means on and 1 off, so both are on by default.
/// </summary>
public class Constants {
	public static bool isDialougeScreen;
	public static bool isValidPurchase;

	public float _Get_Sensitivity_Bar(){
		return PlayerPrefs.GetFloat ("Sensitivity", 0.5f);
	}

	public void _Set_Sensitivity_Bar(float value){
		PlayerPrefs.SetFloat ("Sensitivity", value);
	}

	public bool _Get_Sound_Status(){
		return PlayerPrefs.GetInt ("Sound", 0) == 0;
	}

	public void _Set_Sound_Status(int status){
		PlayerPrefs.SetInt ("Sound", status);
	}

	public bool _Get_Music_Status(){
		return PlayerPrefs.GetInt ("Music", 0) == 0;
	}

	// Starts or stops the background music to match.
	public void _Set_Music_Status(int status){
		PlayerPrefs.SetInt ("Music", status);
		Singleton<Game_Controller>.Instance.ref_soundController.Play_backGroundMusic ();
	}
}
