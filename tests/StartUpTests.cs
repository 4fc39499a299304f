/*
 * Loads the FreeFlight scene straight away with chosen saved settings and screen metrics, then
 * checks that these reach the Config values, that the derived screen ratios are right and that the
 * player car spawns one unit above its spawn point, or above a saved last position when there is
 * one.
 */
using UnityEngine;
using Xunit;

public class StartUpTests
{
	[Fact]
	public void FreeFlightStartsWithSavedSettingsAndSpawnsTheCar()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("stars", 7); PlayerPrefs.SetInt("car", 2); PlayerPrefs.SetInt("pad", 2); PlayerPrefs.SetInt("muteall", 1);
		Screen.width = 1920; Screen.height = 1080; Screen.dpi = 320f;
		Engine.LoadNow("FreeFlight");

		Assert.Equal(25, Config.AllMissions.Count);
		Assert.Equal(7, Config.STARS);
		Assert.Equal(2, Config.CAR);
		Assert.Equal(2, Config.PadMode);
		Assert.True(Config.muteAll);
		Assert.True(AudioListener.pause);
		Assert.True(Config.Tablette);
		// 1920 / 800 = 2.4 for the width ratio, 800 × 1080 / 1920 = 450 for FictifHeight and 1080
		// / 480 = 2.25 for the real height ratio.
		Assert.Equal(1920f / 800f, Config.WidthRatio, 3);
		Assert.Equal(800f * 1080f / 1920f, Config.FictifHeight, 3);
		Assert.Equal(1080f / 480f, Config.HeightRealRatio, 3);
		var player = GameObject.Find("Player");
		Assert.NotNull(player);
		Assert.Same(player, CarCache.cachedCar);
		Assert.NotNull(player.GetComponent<CarControl>());
		Assert.Equal(GameObject.Find("SpawnStart_Main").transform.position + Vector3.up, player.transform.position);
		Assert.NotNull(GameObject.Find("GoogleAnalytics"));
	}

	[Fact]
	public void SavedLastPositionOverridesTheSpawnPoint()
	{
		Play.Fresh();
		PlayerPrefs.SetFloat("lastposX", 10f); PlayerPrefs.SetFloat("lastposY", 2f); PlayerPrefs.SetFloat("lastposZ", -5f);
		Engine.LoadNow("FreeFlight");
		// The saved Y of 2 becomes 3, the same one-unit lift as at the spawn point.
		Assert.Equal(new Vector3(10f, 3f, -5f), CarCache.cachedCar.transform.position);
	}
}
