// Job 19, ads and analytics on Android: AdmobController through the Java bridge to the ad stand-in.
using UnityEngine;
using Xunit;

public class AdsTests
{
	// Two missions played to their end on Android: Go, win, retry, Go, win, end.
	static void PlayTwoMissions(bool noAds)
	{
		Play.Fresh();
		if (noAds) PlayerPrefs.SetInt("nosda", 1);
		Application.platform = RuntimePlatform.Android;
		AdPluginStandIn.Install(); AdPluginStandIn.Reset();
		GoogleAnalytics.Logged.Clear();
		Game.Load("FreeFlight");
		var manage = Play.Find<ManageMission>("Missions");
		// The interstitial is preloaded at scene load only while ads are on, so with nosda set
		// nothing is loaded.
		Assert.Equal(!noAds, AdPluginStandIn.interstitialLoaded);
		// Forcing the flag under no ads means a zero interstitial count afterwards comes from the
		// no-ads setting, not from an ad that never loaded.
		if (noAds) AdPluginStandIn.interstitialLoaded = true;
		Game.Run(3f, MissionFlowTests.Soon("touch", "StartMission1", 1f, 1.5f));
		Assert.Equal(!noAds, AdPluginStandIn.bannerShown);
		for (int i = 0; i < 2; i++)
		{
			Game.Run(4f);
			Game.Click("GoButton");
			// Pressing Go hides the banner, and no interstitial appears while the mission itself
			// is running.
			Assert.False(AdPluginStandIn.bannerShown);
			Game.Run(0.5f);
			Assert.Equal(0, AdPluginStandIn.interstitialsShown);
			Config.winNbStar = 1; manage.WinMission();
			Game.Run(1.5f);
			// The first win retries and the second ends, giving the two mission ends the test
			// counts.
			Game.Click(i == 0 ? "WinRetryButton" : "WinEndButton");
		}
		Game.Run(0.1f);
	}

	[Fact]
	public void AnInterstitialOnThePubHzthMissionEndAndNoneUnderNoAds()
	{
		// With PubHz at 2, the two mission ends played below should give exactly one interstitial.
		Assert.Equal(2, Config.PubHz);
		PlayTwoMissions(false);
		Assert.Equal(1, AdPluginStandIn.interstitialsShown);
		Assert.Contains("Screen: Mission 1", GoogleAnalytics.Logged);
		Assert.Contains("Event: Level Complete | NumComplete |  | 1", GoogleAnalytics.Logged);
		Assert.Contains("Event: Mission Completed | Level 1 -- 1 Star |  | 0", GoogleAnalytics.Logged);
		Play.Find<ManageMission>("Missions").LostMission();
		Assert.Contains("Event: Mission Failed | Level 1 |  | 0", GoogleAnalytics.Logged);

		// AdPluginStandIn.Reset runs again inside, so the count read next covers only the no-ads
		// run.
		PlayTwoMissions(true);
		Assert.Equal(0, AdPluginStandIn.interstitialsShown);
	}
}
