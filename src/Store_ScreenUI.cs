/*
 * Runs the store screen: it switches between item panels and passes item taps to Store_Inventroy.
 * Start registers with Game_Controller, hides both dialog button groups and opens panel 1. A
 * category tap opens that panel, except index 2, which calls unlockNextLevel instead. An item tap
 * passes the current panel as the category plus the item index. Store_Inventroy calls back
 * popUP_Status, which picks the dialog text from Constants.isValidPurchase. It also sets
 * Constants.isDialougeScreen, which TopBarUI reads to ignore its buttons while the dialog is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Store_ScreenUI : MonoBehaviour {
    public GameObject[] ref_Btns;
    public GameObject[] ref_Pannles;
	public List<int> Pannels_List;
	public GameObject Video_Dialouge;
	public GameObject congrats_Dialouge_Btns;
	public GameObject not_Enough_Cash_Dialouge_Btns;
	public GameObject IsPurchaseSuccessDialouge;
	public UnityEngine.UI.Text PurchaseDialougeHeading, PurchaseDialougeDescription;
	/// <summary>
	/// currentpannel is also the category index passed to ItemClicked, so the panel order must
	/// match ref_Inventory_Types.
	/// </summary>
	int currentpannel;
	int previouspannel;

    void Start ()
	{
		congrats_Dialouge_Btns.SetActive (false);
		not_Enough_Cash_Dialouge_Btns.SetActive (false);
			Singleton<Game_Controller>.Instance.ref_Store_ScreenUI = this;
			currentpannel = 1;
			previouspannel = 0;
			// Start leaves Pannels_List as [1]: it adds 1, ChangePannel adds a second 1, then
			// removes one of them.
			Pannels_List.Add (currentpannel);
			ChangePannel (currentpannel);
    }

    public void ButtonClicked(int ItemIndex){
		StartCoroutine (butttonClick (ItemIndex));
    }

	public void SubItemClicked(int Index){
		StartCoroutine (SubItemClick(Index));
	}

	public void BasicButtonClicked(string name){
		StartCoroutine (BaiscButtonClick(name));
	}
	IEnumerator SubItemClick(int ChildIndex){
		
		Singleton<Game_Controller>.Instance.ref_soundController._BtnSound ();
		yield return new WaitForSeconds (0.1f);
		Singleton<Game_Controller>.Instance.ref_Store_Inventory.ItemClicked (currentpannel, ChildIndex);
	}

    IEnumerator butttonClick(int ParentIndex){
		Singleton<Game_Controller>.Instance.ref_soundController._BtnSound ();
		yield return new WaitForSeconds (0.1f);
		if(ParentIndex != 2){
			ChangePannel (ParentIndex);
		}
		else
		Singleton<Game_Controller>.Instance.unlockNextLevel ();
	}

	/// <summary>
	/// status controls visibility only. The text always follows Constants.isValidPurchase, so
	/// Cancel hides the dialog and leaves whatever text it last had.
	/// </summary>
	public void popUP_Status(bool status){
		if (Constants.isValidPurchase) {
			congrats_Dialouge_Btns.SetActive (true);
			not_Enough_Cash_Dialouge_Btns.SetActive (false);
			PurchaseDialougeHeading.text = "Congrats";
			PurchaseDialougeDescription.text = "You Bought Successfully!";
		} else {
			not_Enough_Cash_Dialouge_Btns.SetActive (true);
			congrats_Dialouge_Btns.SetActive (false);
			PurchaseDialougeHeading.text = "Not Enough Cash";
			PurchaseDialougeDescription.text = "Watch Video To Earn Cash Or Go To Store To Purchase Cash";
		}
		IsPurchaseSuccessDialouge.SetActive(status);
		Constants.isDialougeScreen = status;
	}

	IEnumerator BaiscButtonClick(string name){

		Singleton<Game_Controller>.Instance.ref_soundController._BtnSound ();
		yield return new WaitForSeconds (0.1f);
		switch(name)
		{
		case "Cancel":
			popUP_Status (false);
			break;
		case "Store":
			popUP_Status (false);
			Singleton<Game_Controller>.Instance.ref_UIScreens.setScreen (4);
            break;
		case "Video":
			Video_Dialouge.SetActive(true);
            break;
		}
	}
		
	void ChangePannel(int Index)
	{
        // Only indices 0 and 1 toggle the two tab buttons, and the chosen tab's button becomes
        // non-interactable. Any other index changes the panel but leaves the buttons as they were.
        if (Index == 0)
        {
            ref_Btns[1].GetComponent<UnityEngine.UI.Button>().interactable = true;
            ref_Btns[0].GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
        else if (Index == 1)
        {
            ref_Btns[1].GetComponent<UnityEngine.UI.Button>().interactable = false;
            ref_Btns[0].GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
            // previouspannel is the panel being left. Remove drops the first matching entry for
            // it, so the list keeps the new index.
            previouspannel = currentpannel;
            ref_Pannles[previouspannel].SetActive(false);
            currentpannel = Index;
            ref_Pannles[currentpannel].SetActive(true);
            Pannels_List.Add(currentpannel);
            Pannels_List.Remove(previouspannel);
    }
}
