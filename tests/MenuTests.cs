/*
 * Runs the menu scene through click sequences and checks objects, PlayerPrefs and the printed log.
 * xUnit makes a new instance per test, so the constructor gives each test a redirected console,
 * empty prefs and a fresh load. Parallel runs are off because Host, PlayerPrefs, Console and the
 * game statics are shared. Click sends a message to an active object and then runs 0.2 seconds of
 * frames, so Update and coroutines catch up. Unlike Program.Shown, Shown here looks only at the
 * object's own flag, not its parents'.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the menu, each clicked through the example's scene as a player clicks, from a freshly
/// loaded scene and empty PlayerPrefs.
/// </summary>
public class MenuTests
{
	readonly StringWriter log = new StringWriter();

	public MenuTests()
	{
		// Output is redirected before loading, so the log that Logged searches includes the
		// start-up lines.
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		Load();
	}

	/// <summary>
	/// Loads the scene as a new start of the game does: the shared statics start empty.
	/// </summary>
	static void Load()
	{
		// Reset nulls every static field, which has three effects. The Game_Controller instance is
		// made again on next use. ActionHandler loses the handlers of the previous scene's
		// scripts. Value-type fields, such as Advertisement's ready flag, go back to their
		// default. Host.Prefs is not touched, so a reload keeps the saved values.
		foreach (var type in new[] { typeof(Singleton<Game_Controller>), typeof(ActionHandler), typeof(Constants), typeof(Advertisement) })
			Reset(type);
		Host.Load(MenuScene.Build);
		Host.Run(0.2f);
	}

	static void Reset(Type type)
	{
		foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			field.SetValue(null, null);
	}

	static void Click(string name, string method, object argument = null)
	{
		// Find sees only active objects, so clicking a hidden one throws before any frame runs.
		GameObject.Find(name).SendMessage(method, argument);
		Host.Run(0.2f);
	}

	static GameObject Obj(string name) { return Host.Objects.Find(o => o.name == name); }
	static bool Shown(string name) { return Obj(name).activeSelf; }
	static string Text(string name) { return Obj(name).GetComponent<Text>().text; }
	static string Sprite(string name) { return Obj(name).GetComponent<Image>().sprite.name; }
	static Game_Controller Game { get { return Singleton<Game_Controller>.Instance; } }
	/// <summary>
	/// Counts every occurrence in all output since the test began, including matches inside longer
	/// lines.
	/// </summary>
	int Logged(string line) { return Regex.Matches(log.ToString(), Regex.Escape(line)).Count; }

	[Fact]
	public void MenuStart_RequestsAdsAndShowsTheSavedState()
	{
		// Requests must be logged exactly once, while initialization only needs to have happened.
		// Music plays because the default saved Music value of 0 means on.
		Assert.Equal(1, Logged("Admob RequestInterstitial"));
		Assert.Equal(1, Logged("Admob RequestRewardBasedVideo"));
		Assert.True(Logged("Unity Ads initialized") > 0);
		Assert.True(Shown("MainMenu/RemoveAds"));
		Assert.Equal(0, PlayerPrefs.GetInt("removeAds", -1));
		Assert.Equal("Day Mode", Text("MainMenu/ModeText"));
		Assert.False(Shown("Setting") || Shown("ExitDialog") || Shown("VideoDialog"));
		Assert.True(Obj("Music").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("0", Text("TopBar/Gold"));
		Assert.True(Shown("TopBar/Exit") && !Shown("TopBar/Back"));
		Assert.Equal(1, PlayerPrefs.GetInt("Madikit"));

		// These prefs survive Load, so the reload shows how the scripts read the saved state at
		// start.
		PlayerPrefs.SetInt("removeAds", 1);
		PlayerPrefs.SetInt("DayNight", 1);
		PlayerPrefs.SetInt("Music", 1);
		PlayerPrefs.SetInt("Gold", 250);
		PlayerPrefs.SetInt("Gems", 7);
		Load();
		Assert.False(Shown("MainMenu/RemoveAds"));
		Assert.Equal("Night Mode", Text("MainMenu/ModeText"));
		Assert.True(Shown("MainMenu/NightMode") && !Shown("MainMenu/DayMode"));
		Assert.False(Obj("Music").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("250", Text("TopBar/Gold"));
		Assert.Equal("7", Text("TopBar/Gems"));
		Assert.Equal(1, PlayerPrefs.GetInt("Madikit"));
	}

	[Fact]
	public void Screens_SwitchAndGoBackThroughTheHistory_SwappingExitForBack()
	{
		// Raising the event directly needs a Run afterwards for the frames a Click would have
		// given.
		ActionHandler.setUIScreen(1);
		Host.Run(0.2f);
		Assert.True(Shown("Missions") && !Shown("MainMenu"));
		Assert.True(Shown("TopBar/Back") && !Shown("TopBar/Exit"));
		Click("UIScreens", "setScreen", 3);
		Assert.True(Shown("Store") && !Shown("Missions"));
		Assert.True(Shown("TopBar/Back") && !Shown("TopBar/Exit"));

		// Each Back pops one screen: Store returns to Missions, then Missions returns to MainMenu,
		// where Exit replaces Back again.
		Click("TopBar", "ButtonClicked", "Back");
		Assert.True(Shown("Missions") && !Shown("Store"));
		Click("TopBar", "ButtonClicked", "Back");
		Assert.True(Shown("MainMenu") && !Shown("Missions"));
		Assert.True(Shown("TopBar/Exit") && !Shown("TopBar/Back"));
	}

	[Fact]
	public void MainMenuButtons_OpenTheirDialogsPagesAndTheStore()
	{
		Click("MainMenu", "ButtonClicked", "Setting");
		Assert.True(Shown("Setting"));
		Click("MainMenu", "ButtonClicked", "FreeCoins");
		Assert.True(Shown("VideoDialog"));
		Click("MainMenu", "ButtonClicked", "Daily_Reward");
		Assert.True(Shown("DailyPanel"));
		// The count is a running total over the three clicks above.
		Assert.Equal(2, Logged("Admob show_custom_Video"));
		Click("MainMenu", "ButtonClicked", "MoreApps");
		Click("MainMenu", "ButtonClicked", "RateUs");
		Click("MainMenu", "ButtonClicked", "Game_Featured");
		Assert.Equal(3, Logged("OpenURL"));

		int clicks = Logged("Sound Click plays");
		Click("TopBar", "ButtonClicked", "Exit");
		Assert.True(Shown("ExitDialog"));
		Assert.Equal(clicks + 1, Logged("Sound Click plays"));

		Click("MainMenu", "ButtonClicked", "Play");
		// Four in total, so the clicks since the last check added two.
		Assert.Equal(4, Logged("Admob show_custom_Video"));
		Assert.True(Shown("Store") && !Shown("MainMenu"));
		Assert.True(Game.ref_MainMenuUI.menu_store_clicked);
	}

	[Fact]
	public void DayAndNight_ShiftTheShownMode_AndTheSettingsTickTheSavedOne()
	{
		Click("MainMenu", "ButtonClicked", "ShiftMode");
		Assert.Equal(1, PlayerPrefs.GetInt("DayNight"));
		Assert.Equal("Night Mode", Text("MainMenu/ModeText"));
		Assert.True(Shown("MainMenu/NightMode") && !Shown("MainMenu/DayMode"));
		// The mode image fills over time: it is below 0.2 right after the switch and full after
		// two more seconds.
		Assert.True(Obj("MainMenu/NightMode").GetComponent<Image>().fillAmount < 0.2f);
		Host.Run(2f);
		Assert.True(Obj("MainMenu/NightMode").GetComponent<Image>().fillAmount >= 1f);
		Click("MainMenu", "ButtonClicked", "ShiftMode");
		Assert.Equal(0, PlayerPrefs.GetInt("DayNight"));
		Assert.Equal("Day Mode", Text("MainMenu/ModeText"));

		Click("MainMenu", "ButtonClicked", "Setting");
		Click("Setting", "ButtonClicked", "Night");
		Assert.Equal(1, PlayerPrefs.GetInt("DayNight"));
		Assert.Equal("Check", Sprite("Setting/Night"));
		Assert.Equal("UnCheck", Sprite("Setting/Day"));
		Click("Setting", "ButtonClicked", "Day");
		Assert.Equal(0, PlayerPrefs.GetInt("DayNight"));
		Assert.Equal("Check", Sprite("Setting/Day"));
	}

	[Fact]
	public void Settings_SwitchMusicAndSound_AndKeepTheSavedSensitivity()
	{
		var music = Obj("Music").GetComponent<AudioSource>();
		Click("MainMenu", "ButtonClicked", "Setting");
		Click("Setting", "ButtonClicked", "Music");
		Assert.Equal("Off", Sprite("Setting/Music"));
		Assert.False(music.isPlaying);
		Click("Setting", "ButtonClicked", "Music");
		Assert.Equal("On", Sprite("Setting/Music"));
		Assert.True(music.isPlaying);

		Click("Setting", "ButtonClicked", "Sound");
		Assert.Equal("Off", Sprite("Setting/Sound"));
		int clicks = Logged("Sound Click plays");
		// With sound off, a further button press logs no click sound.
		Click("Setting", "ButtonClicked", "Day");
		Assert.Equal(clicks, Logged("Sound Click plays"));
		Click("Setting", "ButtonClicked", "Sound");
		Assert.Equal("On", Sprite("Setting/Sound"));

		var slider = Obj("Setting/Sensitivity").GetComponent<Slider>();
		// Set_Sensitivity saves 0.8; 0.1 is only written to the slider, and reopening the settings
		// shows the saved 0.8 again.
		slider.value = 0.8f;
		Click("Setting", "Set_Sensitivity");
		slider.value = 0.1f;
		Click("Setting", "ButtonClicked", "OK");
		Assert.False(Shown("Setting"));
		Click("MainMenu", "ButtonClicked", "Setting");
		Assert.Equal(0.8f, slider.value);
	}

	[Fact]
	public void Missions_OpenTheUnlockedOnes_AndSellALockedOneForGold()
	{
		// Trace: mission 2 costs 100, so 150 gold leaves 50; mission 3 costs 300, more than 50, so
		// it stays locked.
		PlayerPrefs.SetInt("Gold", 150);
		Click("UIScreens", "setScreen", 1);
		Assert.True(!Shown("Missions/Lock1") && Shown("Missions/Lock2") && Shown("Missions/Lock3"));
		Click("Missions", "ButtonClicked", 2);
		Assert.Equal("Congratulation", Text("Missions/Popup/Heading"));
		Assert.Equal(50, PlayerPrefs.GetInt("Gold"));
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedMissions"));
		Assert.False(Shown("Missions/Lock2"));
		Click("Missions", "Disable_POPUP");
		Assert.False(Shown("Missions/Popup"));

		Click("Missions", "ButtonClicked", 3);
		Assert.Equal("Not enough Coins", Text("Missions/Popup/Heading"));
		Assert.Equal(50, PlayerPrefs.GetInt("Gold"));
		Assert.True(Shown("Missions/Lock3"));

		// Clicking a mission that is already unlocked selects it and opens screen 2 instead of
		// selling it.
		Click("Missions", "ButtonClicked", 2);
		Assert.Equal(2, Game.selected_Mission);
		Assert.True(Shown("Screen2") && !Shown("Missions"));
	}

	[Fact]
	public void MissionUnlocks_FollowTheSavedCount_WhichIsNeverLowered()
	{
		// A saved count of 5 is above the three missions in the scene, so every lock hides. The
		// lower unlockMissionNO(2) then leaves the count at 5.
		PlayerPrefs.SetInt("UnlockedMissions", 5);
		Load();
		Click("UIScreens", "setScreen", 1);
		Assert.False(Shown("Missions/Lock2") || Shown("Missions/Lock3"));
		Game.unlockMissionNO(2);
		Assert.Equal(5, PlayerPrefs.GetInt("UnlockedMissions"));
	}

	[Fact]
	public void Store_SellsAWeaponOnce_AndAnItemByItsQuantity()
	{
		// Trace: the Pistol costs 100 of the 300, leaving 200; clicking it again once owned
		// charges nothing.
		PlayerPrefs.SetInt("Gold", 300);
		Click("MainMenu", "ButtonClicked", "Play");
		Click("Store", "SubItemClicked", 0);
		Assert.Equal(200, PlayerPrefs.GetInt("Gold"));
		Assert.Equal("Congrats", Text("Store/Dialog/Heading"));
		Assert.False(Obj("Store/Panel1/Pistol").GetComponent<Button>().interactable);
		Assert.True(Obj("Store/Panel1/PistolEquipped").GetComponent<Text>().enabled);
		Click("Store", "BasicButtonClicked", "Cancel");
		Assert.False(Shown("Store/Dialog"));
		Click("Store", "SubItemClicked", 0);
		Assert.Equal(200, PlayerPrefs.GetInt("Gold"));

		Click("Store", "ButtonClicked", 0);
		Assert.True(Shown("Store/Panel0") && !Shown("Store/Panel1"));
		Assert.False(Obj("Store/Tab0").GetComponent<Button>().interactable);
		// Sub-item 1 of Panel0 is MedkitPack: its price of 200 takes the remaining 200 gold to 0,
		// and its quantity of 5 lifts Madikit from 1 to 6.
		Click("Store", "SubItemClicked", 1);
		Assert.Equal(6, PlayerPrefs.GetInt("Madikit"));
		Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
	}

	[Fact]
	public void Store_PickingTheShownTabAgain_KeepsItsPanel()
	{
		Click("MainMenu", "ButtonClicked", "Play");
		Click("Store", "ButtonClicked", 1);
		Assert.True(Shown("Store/Panel1"));
		// Selecting the tab already shown leaves the list holding only 1.
		Assert.Equal(new[] { 1 }, Game.ref_Store_ScreenUI.Pannels_List);
	}

	[Fact]
	public void Store_WithTooLittleGold_SaysNotEnoughCash_AndTheTopBarWaitsForTheDialog()
	{
		Click("MainMenu", "ButtonClicked", "Play");
		// Gold is 0 and the Rifle costs 500, so the no-cash buttons show and no weapon is saved.
		Click("Store", "SubItemClicked", 1);
		Assert.Equal("Not Enough Cash", Text("Store/Dialog/Heading"));
		Assert.True(Shown("Store/Dialog/NoCashButtons") && !Shown("Store/Dialog/CongratsButtons"));
		Assert.Equal(0, PlayerPrefs.GetInt("Weapon_Sub_Item1"));
		// While the purchase dialog is open, the top bar's IAP press opens nothing.
		Click("TopBar", "ButtonClicked", "IAP");
		Assert.False(Shown("Coins"));

		Click("Store", "BasicButtonClicked", "Video");
		Assert.True(Shown("VideoDialog"));
		// The dialog's Store choice closes it and opens Coins; Back then returns to the store.
		Click("Store", "BasicButtonClicked", "Store");
		Assert.True(Shown("Coins") && !Shown("Store/Dialog"));
		Click("TopBar", "ButtonClicked", "Back");
		Assert.True(Shown("Store"));
	}

	[Fact]
	public void StoreButton2_UnlocksTheNextMission_ShownOrNot()
	{
		Click("MainMenu", "ButtonClicked", "Play");
		// Before the missions screen has woken, only the saved count goes from 1 to 2.
		Click("Store", "ButtonClicked", 2);
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedMissions"));

		Click("UIScreens", "setScreen", 1);
		Assert.True(!Shown("Missions/Lock2") && Shown("Missions/Lock3"));
		Click("UIScreens", "setScreen", 3);
		// Trace: missions 1 and 2 are now available, so the first press unlocks mission 3 and
		// saves 3. The second press finds no locked mission and changes nothing.
		Click("Store", "ButtonClicked", 2);
		Click("Store", "ButtonClicked", 2);
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockedMissions"));
		Assert.False(Shown("Missions/Lock3"));
	}

	[Fact]
	public void RewardVideo_PaysOneHundredGoldOnce_AndBackClosesIt()
	{
		Click("MainMenu", "ButtonClicked", "FreeCoins");
		Assert.Equal("Congrats", Text("VideoDialog/Heading"));
		// A finished ad pays 100 gold once.
		Assert.Equal(100, PlayerPrefs.GetInt("Gold"));
		Click("VideoDialog", "ButtonClicked", "BACK");
		Assert.False(Shown("VideoDialog"));
	}

	[Fact]
	public void RewardVideo_Skipped_SaysFailed_AndPaysNothing()
	{
		Advertisement.result = ShowResult.Skipped;
		Click("MainMenu", "ButtonClicked", "FreeCoins");
		Assert.Equal("Failed", Text("VideoDialog/Heading"));
		Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
	}

	[Fact]
	public void RewardVideo_WithNoAdReady_SaysFailed_AndPaysNothing()
	{
		// Clearing Advertisement after load leaves no ad ready, so the reward fails without any ad
		// shown.
		Reset(typeof(Advertisement));
		Click("MainMenu", "ButtonClicked", "FreeCoins");
		Assert.Equal("Failed", Text("VideoDialog/Heading"));
		Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
	}

	[Fact]
	public void TopBar_RedrawsTheCurrency_AndOpensItsScreensAndPage()
	{
		Game.ref_Store_Inventory.Set_Total_Gold(40);
		Game.ref_Store_Inventory.Set_Total_Gems(3);
		// These are checked without a Click, so the top bar text updates at once, with no frames
		// run.
		Assert.Equal("40", Text("TopBar/Gold"));
		Assert.Equal("3", Text("TopBar/Gems"));
		Click("TopBar", "ButtonClicked", "Setting");
		Assert.True(Shown("Screen2"));
		Click("TopBar", "ButtonClicked", "IAP");
		Assert.True(Shown("Coins"));
		// The flag is set by hand to check that the top bar's Store press clears it.
		Game.ref_MainMenuUI.menu_store_clicked = true;
		Click("TopBar", "ButtonClicked", "Store");
		Assert.True(Shown("Store"));
		Assert.False(Game.ref_MainMenuUI.menu_store_clicked);
		Click("TopBar", "ButtonClicked", "MoreApps");
		Assert.Equal(1, Logged("OpenURL"));
	}

	[Fact]
	public void InventoryCalls_CountWhatIsAdded_AndIgnoreNegativeAmounts()
	{
		var inventory = Game.ref_Store_Inventory;
		inventory.Set_Total_Gold(100);
		// Trace: 100 is added, -50 ignored, 30 spent and -5 ignored, giving 70. A price equal to
		// the total still counts as affordable.
		inventory.Set_Total_Gold(-50);
		inventory.Consume_Total_Gold(30);
		inventory.Consume_Total_Gold(-5);
		Assert.Equal(70, inventory.Get_Total_Gold());
		Assert.True(inventory.isValidPurchase(70));
		Assert.False(inventory.isValidPurchase(71));
		inventory.Set_Total_Gems(-1);
		inventory.Set_Armor(2);
		inventory.Set_Armor(-1);
		inventory.Set_Madikit(-1);
		Assert.Equal(0, inventory.Get_Total_Gems());
		Assert.Equal(2, inventory.Get_Armor());
		Assert.Equal(1, inventory.Get_Madikit());
		// Madikit starts at 1 from load, and Set_Inventory adds 2 to it, giving 3.
		inventory.Set_Inventory("Madikit", 2);
		Assert.Equal(3, inventory.Get_Madikit());
		inventory.Set_WeaponsList(1);
		Assert.True(inventory.Is_Weapons_Already_Purchased(1));
		Assert.False(inventory.Is_Weapons_Already_Purchased(0));
	}

	[Fact]
	public void ConsumeMadikit_UsesTheLastOne_ThenReportsNoneLeft()
	{
		var inventory = Game.ref_Store_Inventory;
		// The one start-up medkit is used, then a second use reports false and leaves the count at
		// 0.
		Assert.True(inventory.Consume_Madikit());
		Assert.Equal(0, inventory.Get_Madikit());
		Assert.False(inventory.Consume_Madikit());
		Assert.Equal(0, inventory.Get_Madikit());
	}
}
