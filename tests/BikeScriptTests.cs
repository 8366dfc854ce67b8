/*
 * Drives BikeScript through the example's BuildLevel, Run and Settle and the engine stubs: each
 * test starts on a fresh scene with cleared prefs, normal time scale, no ad ready and console
 * output captured. Tests ride into colliders by name, step simulated frames, then compare tuples
 * of UI state, StaticFunction fields, prefs and Time.timeScale; ad checks read the lines the ad
 * stubs print.
 */
using System;
using System.IO;
using System.Linq;
using admob;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// One class: the tests share static state, so none may run in parallel.
public class BikeScriptTests
{
	StringWriter log = new();

	BikeScript bike;

	public BikeScriptTests()
	{
		// Statics outlive each test, so they are reset before the level is built.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Admob.Instance().interstitialReady = HZInterstitialAd.available = Advertisement.ready = false;
		Console.SetOut(log);
		bike = Program.BuildLevel();
	}

	void Ride(params string[] names)
	{
		foreach (string name in names)
		{
			bike.OnTriggerEnter(GameObject.Find(name).GetComponent<Collider>());
		}
	}

	/// <summary>
	/// "Ad" catches the Admob and Unity Ads lines; "Heyzap interstitial" holds no "Ad", so it needs
	/// its own match.
	/// </summary>
	string[] Ads() => log.ToString().Split('\n').Where(l => l.Contains("Ad") || l.Contains("Heyzap")).ToArray();

	[Fact]
	public void StartResetsTheLevelState()
	{
		// Dirty values first, so the assertion proves the rebuilt level's Start resets them.
		StaticFunction.score = StaticFunction.LCScore = StaticFunction.StarCollection = StaticFunction.StarCounter = 2;
		StaticFunction.LCtime = 7f;
		StaticFunction.IsGamePlay = true;
		bike = Program.BuildLevel();
		Assert.Equal((300f, 0, 0, 0f, 0, 0, false), (StaticFunction.Time, StaticFunction.score, StaticFunction.StarCounter, StaticFunction.LCtime, StaticFunction.LCScore, StaticFunction.StarCollection, StaticFunction.IsGamePlay));
	}

	[Fact]
	public void StarScoresOnceAndSwapsItsIcon()
	{
		Collider star = GameObject.Find("star2").GetComponent<Collider>();
		bike.OnTriggerEnter(star);
		Assert.Equal((star.transform.position, bike.transform.position), (GameObject.Find("PickParticals(Clone)").transform.position, GameObject.Find("BikefollowPartical(Clone)").transform.position));
		bl_MiniMapItem item = star.gameObject.GetComponent<bl_MiniMapItem>();
		Assert.Equal((bike.newIcon, Color.red, 10f, null), (item.ShownIcon, item.ShownColor, item.Size, GameObject.Find("star2")));
		bike.OnTriggerEnter(star);
		// A second hit on the same collider leaves the score at 500 because its tag is now
		// "empty".
		Assert.Equal(("empty", 500, "500"), (star.tag, StaticFunction.score, bike.ScoreText.text));
	}

	[Theory]
	[InlineData(0, 1, 0)]
	[InlineData(4, 4, 1)]
	public void ThirdStarCompletesTheLevelInSlowMotion(int completedBefore, int completedAfter, int starCollection)
	{
		PlayerPrefs.SetInt("CompletedLevel", completedBefore);
		Ride("star1", "star2", "star3");
		// While timeScale stays 0.15, each 1/60 s frame moves the engine clock 0.0025 s, so
		// Run(6.5f) moves it only 0.975 s.
		Assert.Equal((completedAfter, starCollection, true, 0.15f), (PlayerPrefs.GetInt("CompletedLevel"), StaticFunction.StarCollection, bike.LevelCompleteInfo.activeSelf, Time.timeScale));
		Program.Run(6.5f);
		Assert.False(bike.LevelCompletePanel.activeSelf);
		Program.Run(0.25f);
		Assert.Equal((true, false, 1f, "5:0"), (bike.LevelCompletePanel.activeSelf, bike.LevelCompleteInfo.activeSelf, Time.timeScale, bike.LCTimerText.text));
	}

	[Fact]
	public void TallyLightsTheStarsAndNothingFailsTheLevel()
	{
		Ride("star1", "star2", "star3", "failCollider", "terrian");
		// Frames of 1/30 s; the fail and terrain hits after the third star must leave the fail
		// panel hidden.
		Program.Settle(1f / 30f);
		Assert.Equal(("0:0", "8280", true, 3, false), (bike.LCTimerText.text, bike.LCScoreText.text, bike.NextButton.activeSelf, StaticFunction.StarCollection, bike.LevelFailedPanel.activeSelf));
		Assert.All(bike.Star, s => Assert.True(s.sprite == bike.ActiveStar && s.gameObject.GetComponent<Animator>().GetBool("starActive")));
	}

	[Theory]
	[InlineData("failCollider", false)]
	[InlineData("terrian", true)]
	public void FailShowsItsInfoThenThePanel(string collider, bool crash)
	{
		StaticFunction.SoundEffects = false;
		Ride(collider);
		Assert.Equal((!crash, crash, 0.15f), (bike.LevelFaidInfo.activeSelf, bike.LevelFaidInfo_two.activeSelf, Time.timeScale));
		Program.Run(3f);
		Assert.False(bike.LevelFailedPanel.activeSelf);
		Program.Settle();
		// SoundEffects, turned off before the hit, is expected back on once the panel shows.
		Assert.Equal((false, false, 1f, true, true), (bike.LevelFaidInfo.activeSelf, bike.LevelFaidInfo_two.activeSelf, Time.timeScale, bike.LevelFailedPanel.activeSelf, StaticFunction.SoundEffects));
	}

	[Fact]
	public void AdsShowOncePerBikeAndNeverWhenUnlocked()
	{
		Ride("failCollider");
		Program.Run(4f);
		Ride("terrian");
		Program.Settle();
		// Two fails on one bike give only the banner line.
		Assert.Equal(new[] { "Admob banner MediumRectangle BOTTOM_LEFT" }, Ads());
		bike = Program.BuildLevel();
		PlayerPrefs.SetInt("ADSUNLOCK", 1);
		Ride("star1", "star2", "star3");
		Program.Settle();
		// The log still holds that banner, so Single means the unlocked level added no ad line.
		Assert.Single(Ads());
	}

	[Theory]
	[InlineData(true, true, "Unity Ads video")]
	[InlineData(true, false, "Admob interstitial")]
	[InlineData(false, true, "Admob interstitial")]
	[InlineData(false, false, "Heyzap interstitial")]
	public void AdsFallBackInOrder(bool complete, bool firstReady, string shown)
	{
		HZInterstitialAd.available = true;
		Advertisement.ready = firstReady;
		// Expected order: Unity Ads only on completion when ready, else Admob when ready, else
		// Heyzap.
		Admob.Instance().interstitialReady = complete || firstReady;
		Ride("star1", "star2", complete ? "star3" : "failCollider");
		Program.Settle();
		// Index 1 skips the first ad line, expected to be the banner.
		Assert.Equal(shown, Ads()[1]);
	}
}
