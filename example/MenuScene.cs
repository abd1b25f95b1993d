/*
 * Creates every object of the menu scene and fills in the fields its scripts read, and is passed
 * to Host.Load as the build callback. Each helper makes a new GameObject, which adds itself to
 * Host.Objects. Creation order is therefore the order in which Host.Load wakes active objects and
 * the order GameObject.Find searches. While Host.Load runs this, SetActive only records the flag,
 * so objects built inactive get Awake and OnEnable only when something later activates them.
 * Setting and VideoDialog are built before MainMenu and Store because those scripts hold
 * references to their objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scene as Unity would load it: its objects and the inspector values of their scripts, with
/// blank placeholder art. A name "A/B" marks B as a child of A.
/// </summary>
public static class MenuScene
{
	/// <summary>
	/// Every object starts active, so passing true changes nothing and passing false only clears
	/// the flag.
	/// </summary>
	static GameObject Obj(string name, bool active = true)
	{
		var go = new GameObject(name);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, bool active = true) where T : Component, new()
	{
		return Obj(name, active).AddComponent<T>();
	}

	static GameObject Img(string name, bool active = true)
	{
		return Add<Image>(name, active).gameObject;
	}

	/// <summary>
	/// For "Pistol" this makes the text "Store/Panel1/PistolEquipped" and the button
	/// "Store/Panel1/Pistol". The tests expect buying it to make that button non-interactable and
	/// leave that text enabled.
	/// </summary>
	static Store_Inventroy.Inventory_subTypes Weapon(string name, int price)
	{
		var equipped = Add<Text>("Store/Panel1/" + name + "Equipped");
		equipped.text = "Equipped";
		return new Store_Inventroy.Inventory_subTypes { inventory_Sub_name = name, price = price, quantity = 1,
			ref_obj = Add<Button>("Store/Panel1/" + name), equipped_text = equipped };
	}

	/// <summary>
	/// Mission 2 gives "Missions/Mission2" and its lock image "Missions/Lock2", both created
	/// active.
	/// </summary>
	static Mission_SelectionUI.Missions_Meta Mission(int number, int price)
	{
		return new Mission_SelectionUI.Missions_Meta { ref_mission = Obj("Missions/Mission" + number),
			ref_lockImg = Img("Missions/Lock" + number), price = price };
	}

	public static void Build()
	{
		var top = Add<TopBarUI>("TopBar");
		// Back starts hidden and Exit shown; the tests expect the two to swap once the screen
		// history grows.
		top.BackButton = Obj("TopBar/Back", false);
		top.ExitButton = Obj("TopBar/Exit");
		top.Gold_text = Add<Text>("TopBar/Gold");
		top.Gems_Text = Add<Text>("TopBar/Gems");

		var video = Add<Video_Screen>("VideoDialog", false);
		video.heading_Dialouge = Add<Text>("VideoDialog/Heading");
		video.description_Dialouge = Add<Text>("VideoDialog/Text");

		var setting = Add<Setting_Screen>("Setting", false);
		setting.Sound_btn = Img("Setting/Sound");
		setting.Music_btn = Img("Setting/Music");
		setting.Day_btn = Img("Setting/Day");
		setting.Night_btn = Img("Setting/Night");
		// Sprites carry only names, and Program and the tests tell the switch states apart by
		// these names.
		setting.OnSprite = new Sprite { name = "On" };
		setting.OffSprite = new Sprite { name = "Off" };
		setting.Check = new Sprite { name = "Check" };
		setting.unCheck = new Sprite { name = "UnCheck" };
		setting.sensitivity_Slider = Add<Slider>("Setting/Sensitivity");

		var menu = Add<MainMenuUI>("MainMenu");
		menu.SettingDialouge = setting.gameObject;
		menu.ExitDialouge = Obj("ExitDialog", false);
		menu.removeAdsButton = Obj("MainMenu/RemoveAds");
		menu.Daily_Panel = Obj("DailyPanel", false);
		menu.Video_Dialouge = video.gameObject;
		menu.DayMode = Img("MainMenu/DayMode");
		menu.NightMode = Img("MainMenu/NightMode", false);
		menu.modeText = Add<Text>("MainMenu/ModeText");

		var missions = Add<Mission_SelectionUI>("Missions", false);
		missions.ref_popUP = Obj("Missions/Popup", false);
		missions.ref_heading = Add<Text>("Missions/Popup/Heading");
		missions.ref_msg = Add<Text>("Missions/Popup/Text");
		// Prices are 0, 100 and 300: with 150 gold, buying mission 2 leaves 50, and mission 3
		// stays out of reach.
		missions.ref_total_missions = new[] { Mission(1, 0), Mission(2, 100), Mission(3, 300) };

		var store = Add<Store_ScreenUI>("Store", false);
		store.ref_Btns = new[] { Add<Button>("Store/Tab0").gameObject, Add<Button>("Store/Tab1").gameObject };
		// Tabs and panels pair by index; Panel1, which holds the weapons, is the one shown at
		// load.
		store.ref_Pannles = new[] { Obj("Store/Panel0", false), Obj("Store/Panel1") };
		store.Pannels_List = new List<int>();
		store.Video_Dialouge = video.gameObject;
		store.IsPurchaseSuccessDialouge = Obj("Store/Dialog", false);
		store.congrats_Dialouge_Btns = Obj("Store/Dialog/CongratsButtons");
		store.not_Enough_Cash_Dialouge_Btns = Obj("Store/Dialog/NoCashButtons");
		store.PurchaseDialougeHeading = Add<Text>("Store/Dialog/Heading");
		store.PurchaseDialougeDescription = Add<Text>("Store/Dialog/Text");

		var manager = Obj("Manager");
		var sound = manager.AddComponent<Sound_Controller>();
		sound.ref_music = Add<AudioSource>("Music");
		sound.ref_click = Add<AudioSource>("Click");
		var inventory = manager.AddComponent<Store_Inventroy>();
		// Buying MedkitPack adds its quantity of 5 under the key Madikit, so a saved 1 becomes 6
		// in the tests.
		inventory.ref_Inventory_Types = new[] {
			new Store_Inventroy.Inventory_Types { inventory_name = "Medkits", _PlayerPrefesKey = "Madikit", ref_Inventory_Sub_Types = new[] {
				new Store_Inventroy.Inventory_subTypes { inventory_Sub_name = "Medkit", price = 50, quantity = 1 },
				new Store_Inventroy.Inventory_subTypes { inventory_Sub_name = "MedkitPack", price = 200, quantity = 5 } } },
			new Store_Inventroy.Inventory_Types { inventory_name = "Weapons", _PlayerPrefesKey = "Weapons", ref_Inventory_Sub_Types = new[] {
				Weapon("Pistol", 100), Weapon("Rifle", 500) } } };
		inventory.ref_IAP_Data = new Store_Inventroy.ref_IAP_Meta[0];
		Add<GoogleMobileAdsDemoScript>("Admob");

		// The index of each screen here is the number passed to setUIScreen and setScreen: 0 is
		// MainMenu, 1 Missions, 2 Screen2, 3 Store and 4 Coins.
		Add<UIScreens>("UIScreens").ref_screens = new[] { menu.gameObject, missions.gameObject,
			Obj("Screen2", false), store.gameObject, Obj("Coins", false) };
	}
}
