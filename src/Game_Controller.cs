using UnityEngine;

/// <summary>
/// Shared registry that each menu script fills with itself, with the selected mission and the
/// mission unlocks.
/// </summary>
public class Game_Controller {
	public UIScreens ref_UIScreens;
	public TopBarUI ref_TopBarUI;
	public MainMenuUI ref_MainMenuUI;
	public Mission_SelectionUI ref_Mission_SelectionUI;
	public Store_Inventroy ref_Store_Inventory;
	public Store_ScreenUI ref_Store_ScreenUI;
	public Sound_Controller ref_soundController;
	public Constants ref_Constants = new Constants ();
	public int totalMissions;
	public int selected_Mission;

	/// <summary>
	/// Saves missionNO as the UnlockedMissions count only when it is above the saved one.
	/// </summary>
	public void unlockMissionNO(int missionNO){
		if (missionNO > PlayerPrefs.GetInt ("UnlockedMissions", 1))
			PlayerPrefs.SetInt ("UnlockedMissions", missionNO);
	}

	/// <summary>
	/// Unlocks the first locked mission as buying it does. Before the mission screen has been
	/// shown, only the saved count goes up.
	/// </summary>
	public void unlockNextLevel(){
		if (ref_Mission_SelectionUI == null) {
			unlockMissionNO (PlayerPrefs.GetInt ("UnlockedMissions", 1) + 1);
			return;
		}
		for (int i = 0; i < totalMissions; i++) {
			if (!ref_Mission_SelectionUI.ref_total_missions [i].is_Available) {
				ref_Mission_SelectionUI.ref_total_missions [i].is_Available = true;
				ref_Mission_SelectionUI.ref_total_missions [i].ref_lockImg.SetActive (false);
				unlockMissionNO (i + 1);
				return;
			}
		}
	}
}
