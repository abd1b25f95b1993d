/*
 * Shows the mission list with lock icons and lets the player unlock locked missions with gold.
 * Awake reads UnlockedMissions (default 1) and caps it at the array length. Start registers this
 * screen with Game_Controller, publishes the mission count and unlocks the first availableMissions
 * entries. A click takes a 1-based mission number. After the click sound and a 0.1 second wait, it
 * either selects the mission and opens screen 2, or tries to buy the mission through the store
 * inventory and shows the result popup.
 */
using UnityEngine;
using System.Collections;

public class Mission_SelectionUI : MonoBehaviour {
    [System.Serializable]
	public class Missions_Meta{
		public GameObject ref_mission;
		public GameObject ref_lockImg;
		public bool is_Available;
        public int price;
	}
	int availableMissions;
	public GameObject ref_popUP;
	public UnityEngine.UI.Text ref_heading;
	public UnityEngine.UI.Text ref_msg;
	public Missions_Meta[] ref_total_missions;
	void OnEnable(){
		ref_popUP.SetActive (false);
	}
	// Use this for initialization

	void Awake(){
		availableMissions = PlayerPrefs.GetInt ("UnlockedMissions", 1);
		// Example: a stored 7 with 5 missions becomes 5, so unlockedMisssions marks entries 0 to 4
		// and nothing past the array.
		if (availableMissions > ref_total_missions.Length)
			availableMissions = ref_total_missions.Length;
	}
	void unlockedMisssions(){
		for (int i = 0; i < ref_total_missions.Length; i++) {
			if (i < availableMissions) {
				ref_total_missions [i].is_Available = true;
				ref_total_missions [i].ref_lockImg.SetActive (false);
			} else {
				ref_total_missions [i].is_Available = false;
				ref_total_missions [i].ref_lockImg.SetActive (true);
			}
		}
	}
	void Start () {
		Singleton<Game_Controller>.Instance.ref_Mission_SelectionUI = this;
		Singleton<Game_Controller>.Instance.totalMissions = ref_total_missions.Length;
		unlockedMisssions ();
	}


	public void ButtonClicked(int missionNO){
		StartCoroutine (butttonClick (missionNO));
	}

	IEnumerator butttonClick(int mission_NO){

		Singleton<Game_Controller>.Instance.ref_soundController._BtnSound ();
		// Button numbers start at 1, so mission 1 is index 0. A number outside 1 to Length makes
		// the array access throw.
		int mission_index = mission_NO - 1;
		yield return new WaitForSeconds (0.1f);
		if (ref_total_missions [mission_index].is_Available) {
			Singleton<Game_Controller>.Instance.selected_Mission = mission_NO;
			Singleton<Game_Controller>.Instance.ref_UIScreens.setScreen (2);
		} else if (!ref_total_missions [mission_index].is_Available) {
			// A purchase checks gold first, then unlocks the entry on screen, spends the price and
			// stores the unlock through unlockMissionNO.
			if (Singleton<Game_Controller>.Instance.ref_Store_Inventory.isValidPurchase (ref_total_missions [mission_index].price)) {
				ref_total_missions [mission_index].is_Available = true;
				ref_total_missions [mission_index].ref_lockImg.SetActive (false);
				Singleton<Game_Controller>.Instance.ref_Store_Inventory.Consume_Total_Gold (ref_total_missions [mission_index].price);
				Singleton<Game_Controller>.Instance.unlockMissionNO (mission_NO);
				ref_heading.text = "Congratulation";
				ref_msg.text = "You have successfully unlocked the next Mission.";
				ref_popUP.SetActive (true);

			
			} else {
				ref_heading.text = "Not enough Coins";
				ref_msg.text = "Go to sotre and purchase some Coins.";
				ref_popUP.SetActive (true);
			}
		}

	}

	public void Disable_POPUP(){

		Singleton<Game_Controller>.Instance.ref_soundController._BtnSound ();
		ref_popUP.SetActive (false);
	}

}
