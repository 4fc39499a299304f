/*
 * Drives the Menu and Garage scenes through button clicks, held keys and mouse input, then checks
 * what ends up in PlayerPrefs, Config and the current scene. Each test starts from Play.Fresh and
 * sets prefs before loading a scene, so stars, XP, purchases and the chosen car decide what the
 * scene shows. The Click helper clicks and then runs the game so the click's effect is in place
 * before asserts. Shown here is only whether GameObject.Find returns the object. Purchase tests
 * reset GoogleIAB before and after, so a purchase marked as paid does not carry into other tests.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuGarageTests
{
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// The default 0.3 s wait lets a click's effect settle; scene-changing clicks pass 0.1 s.
	/// </summary>
	static void Click(string name, float wait = 0.3f) { Game.Click(name); Game.Run(wait); }

	[Fact]
	public void MenuOptionsAreSavedAndPlayLoadsFreeFlightAsynchronously()
	{
		Play.Fresh();
		// With car 3 saved, the menu shows the car3 model placed under CarMenuPosition.
		PlayerPrefs.SetInt("car", 3);
		Game.Load("Menu");
		var shown = GameObject.Find("Player");
		Assert.Equal("car3", shown.GetComponent<CarInfo>().ID);
		Assert.Same(GameObject.Find("CarMenuPosition").transform, shown.transform.parent);

		Click("OptionButton");
		Click("SoundToggle");
		Click("LefthandToggle");
		Assert.Equal(1, PlayerPrefs.GetInt("muteall"));
		Assert.True(AudioListener.pause);
		Assert.Equal(1, PlayerPrefs.GetInt("lefthand"));
		Assert.True(Config.leftHand);
		Click("OptionBackButton");

		Click("AboutButton");
		Assert.Contains("Label \"Thank you for playing\"", GUI.Drawn);
		// Escape is held for one run and released before the next, so each hold counts as a new
		// press: the first returns to UIMenu, the second opens the quit popup.
		Input.Held.Add("Escape"); Game.Run(0.1f); Input.Held.Clear(); Game.Run(0.1f);
		Assert.True(Shown("UIMenu"));
		Input.Held.Add("Escape"); Game.Run(0.1f); Input.Held.Clear(); Game.Run(0.1f);
		Assert.True(Shown("UIPubQuit"));
		Click("QuitNoButton");

		// Play starts an asynchronous load: after 3 s the scene is still Menu with no Go button,
		// which appears about a second later.
		Click("PlayButton", 3f);
		Assert.Equal("Menu", Engine.CurrentScene);
		Assert.False(Shown("GoButton"));
		Game.Run(1f);
		Click("GoButton", 0.1f);
		Assert.Equal("FreeFlight", Engine.CurrentScene);
		Assert.NotNull(GameObject.Find("Player").GetComponent<CarControl>());
	}

	[Fact]
	public void RateShowsAfterSevenMissionStarsAndIntroForgetsTheLastPosition()
	{
		Play.Fresh();
		Game.Load("Menu");
		// With no mission stars, Escape shows no Rate button.
		Input.Held.Add("Escape"); Game.Run(0.1f);
		Assert.False(Shown("RateButton"));

		Play.Fresh();
		// 3 + 3 + 1 gives seven mission stars, enough for the Rate button to appear.
		PlayerPrefs.SetInt("mission_1", 3); PlayerPrefs.SetInt("mission_2", 3); PlayerPrefs.SetInt("mission_3", 1);
		PlayerPrefs.SetFloat("lastposX", 5f);
		Game.Load("Menu");
		Input.Held.Add("Escape"); Game.Run(0.1f); Input.Held.Clear();
		Click("RateButton");
		Assert.Equal("market://details?id=" + Config.BundleID, Application.lastOpenedURL);
		Assert.Equal(1, PlayerPrefs.GetInt("already_rate"));

		Click("QuitNoButton");
		// Intro deletes the saved last position, sets showIntro to 1 and shows the loading screen.
		Click("IntroButton");
		Assert.False(PlayerPrefs.HasKey("lastposX"));
		Assert.Equal(1, PlayerPrefs.GetInt("showIntro"));
		Assert.True(Shown("UILoading"));
	}

	[Fact]
	public void GarageShowsEachCarAndSavesTheChosenCarAndColour()
	{
		Play.Fresh();
		Game.Load("Menu");
		Click("GarageButton", 0.1f);
		Assert.Equal("Garage", Engine.CurrentScene);
		var info = GameObject.Find("Car1").GetComponent<CarInfo>();
		// The progress bars show the shown car's CarInfo values.
		Assert.Equal(info.Acc100, Play.Find<ProgressBar.ProgressBarBehaviour>("ProgressAcc").Value);
		Assert.Equal(1, PlayerPrefs.GetInt("car"));

		var pick = Play.Find<GUITexture>("ColorPick").pixelInset;
		// The mouse is put at the colour picker's centre and Mouse0 held for one run, then
		// released.
		Input.mousePosition = new Vector3(pick.center.x, pick.center.y, 0f);
		Input.Held.Add("Mouse0"); Game.Run(0.1f); Input.Held.Clear(); Game.Run(0.1f);
		Assert.NotEqual(info.defaultColor, info.MainTexture.color);
		// The colour is saved both per car and as the current colour, and copied into
		// Config.COLORCAR.
		Assert.Equal(info.MainTexture.color.r, PlayerPrefs.GetFloat("color-car1-r"));
		Assert.Equal(info.MainTexture.color.r, PlayerPrefs.GetFloat("color-r"));
		Assert.Equal(info.MainTexture.color, Config.COLORCAR);

		// Next shows Car2, the Buggy, and hides Car1; Previous returns to the Pickup.
		Click("NextButton");
		Assert.Equal("Buggy", Play.Find<Text>("CarName").text);
		Assert.Equal(GameObject.Find("Car2").GetComponent<CarInfo>().Speed100, Play.Find<ProgressBar.ProgressBarBehaviour>("ProgressSpeed").Value);
		Assert.False(Shown("Car1"));
		Click("PreviousButton");
		Assert.Equal("Pickup", Play.Find<Text>("CarName").text);

		Click("BackButton", 0.1f);
		Assert.Equal("Menu", Engine.CurrentScene);
		Game.Run(1.6f);
		Click("GarageButton", 0.1f);
		Click("PlayButton", 0.1f);
		Assert.Equal("FreeFlight", Engine.CurrentScene);
	}

	// Cars 2 to 5 locked on a first run, each saying why; the chosen car stays car 1.
	[Fact]
	public void LockedCarsSayWhyAndCannotBeChosen()
	{
		Play.Fresh();
		Game.Load("Garage");
		Click("NextButton");
		Assert.True(Shown("LockPanel"));
		Assert.True(Shown("InfoPopup"));
		// Car 2 needs 15 stars; with none, buying with stars only shows a toast.
		Assert.Equal("Unlock with <size=40>15</size> stars", Play.Find<Text>("StarUnlock").text);
		Click("BuyStarsButton");
		Assert.Equal("Not enough Stars", Play.Find<Text>("ToastText").text);
		Click("NextButton");
		// Cars 3, 4 and 5 are locked by XP, by challenge 10 and by a timer just under a day.
		Assert.Equal("Earn 5000XP to unlock!", Play.Find<Text>("XPToUnlock").text);
		Click("NextButton");
		Assert.Equal("Finish challenge #10 to unlock!", Play.Find<Text>("XPToUnlock").text);
		Click("NextButton");
		Assert.True(Shown("LockTimePanel"));
		Assert.StartsWith("23h 59m", Play.Find<Text>("TimeUnlock").text);
		Assert.Equal(1, Config.CAR);
		Assert.Equal(1, PlayerPrefs.GetInt("car"));
	}

	// Each lock rule met: stars spent, XP earned, the challenge finished, a day gone by.
	[Fact]
	public void EachLockRuleUnlocksItsCar()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("stars", 20); PlayerPrefs.SetInt("totalxp", 5000); PlayerPrefs.SetInt("finishedLevel_10", 1);
		// Seconds since the fixed epoch in the code, minus 2 × 86400, puts the first launch two
		// days back, past the day-long time lock.
		PlayerPrefs.SetString("secfirstlaunch", ((System.DateTime.UtcNow - new System.DateTime(2010, 1, 1)).TotalSeconds - 2 * 86400).ToString());
		Game.Load("Garage");
		Click("NextButton");
		Click("BuyStarsButton");
		// 20 stars minus the 15 the car costs leaves 5.
		Assert.Equal(5, PlayerPrefs.GetInt("stars"));
		Assert.Equal(1, PlayerPrefs.GetInt("iap-car2"));
		Assert.Equal(2, PlayerPrefs.GetInt("car"));
		Assert.False(Shown("LockPanel"));
		// With every lock rule met, each next car is chosen at once with no info popup.
		for (int car = 3; car <= 5; car++)
		{
			Click("NextButton");
			Assert.Equal(car, Config.CAR);
			Assert.False(Shown("InfoPopup"));
		}
		Assert.Equal(5, PlayerPrefs.GetInt("car"));
		// Next on the last car keeps car 5.
		Click("NextButton");
		Assert.Equal(5, Config.CAR);
	}

	[Fact]
	public void UnpaidPurchaseFailsAndTheCarStaysLocked()
	{
		Play.Fresh();
		// TestReset clears marked purchases, so buying fails here.
		GoogleIAB.TestReset();
		Game.Load("Garage");
		Click("NextButton");
		// Two failed tries leave nothing saved: no car, no no-ads flag.
		for (int i = 0; i < 2; i++)
		{
			Click("BuyButton");
			Assert.Equal("Error : Purchase Failed", Play.Find<Text>("ToastText").text);
		}
		Assert.Equal(0, PlayerPrefs.GetInt("iap-car2"));
		Assert.Equal(0, PlayerPrefs.GetInt("nosda"));
		Assert.False(Config.NOADS);
		Assert.Equal(1, Config.CAR);
		Assert.True(Shown("LockPanel"));
	}

	[Fact]
	public void PurchaseMarkedPaidUnlocksTheCarAndRemovesAds()
	{
		Play.Fresh();
		GoogleIAB.TestReset();
		// Only a purchase marked paid succeeds; it also sets nosda, turning ads off.
		GoogleIAB.TestMarkPurchased("car2");
		Game.Load("Garage");
		Click("NextButton");
		Click("BuyButton");
		Assert.Equal("Thank you very much !", Play.Find<Text>("ToastText").text);
		Assert.Equal(1, PlayerPrefs.GetInt("nosda"));
		Assert.True(Config.NOADS);
		Assert.Equal(1, PlayerPrefs.GetInt("iap-car2"));
		Assert.Equal(2, PlayerPrefs.GetInt("car"));
		Assert.False(Shown("LockPanel"));
		// Cleared again so later tests start with no paid purchase.
		GoogleIAB.TestReset();
	}
}
