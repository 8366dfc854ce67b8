// Plays the engine's part: builds the level's scene, rides into the colliders named, runs the frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Each new GameObject adds itself to Engine's scene in its constructor, so GameObject.Find and
	/// tag searches reach everything made here.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged", bool active = true) => new GameObject(name) { tag = tag, activeSelf = active };

	public static BikeScript BuildLevel()
	{
		// Clears the objects and waiting coroutines of an earlier build, so building again (as the
		// tests do) starts from an empty scene; PlayerPrefs and StaticFunction values are not
		// cleared.
		Engine.NewScene();
		BikeScript bike = Make("bike").AddComponent<BikeScript>();
		bike.NextButton = Make("NextButton", active: false);
		bike.LevelFaidInfo = Make("LevelFaidInfo", active: false);
		bike.LevelFaidInfo_two = Make("LevelFaidInfo_two", active: false);
		bike.LevelCompleteInfo = Make("LevelCompleteInfo", active: false);
		bike.LevelCompletePanel = Make("LevelCompletePanel", active: false);
		bike.LevelFailedPanel = Make("LevelFailedPanel", active: false);
		bike.LCScoreText = Make("LCScoreText").AddComponent<Text>();
		bike.LCTimerText = Make("LCTimerText").AddComponent<Text>();
		bike.ScoreText = Make("ScoreText").AddComponent<Text>();
		bike.ActiveStar = new Sprite();
		bike.newIcon = new Sprite();
		bike.Star = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject image = Make("Star" + i);
			image.AddComponent<Animator>();
			bike.Star[i] = image.AddComponent<Image>();
			// Star i sits at x = 100·(i+1), so star1, star2 and star3 lie at 100, 200 and 300,
			// each tagged "star" with a collider and a minimap item.
			GameObject star = Make("star" + (i + 1), "star");
			star.transform.position = new Vector3(100f * (i + 1), 0f, 0f);
			star.AddComponent<Collider>();
			star.AddComponent<bl_MiniMapItem>();
		}
		bike.PickParticals = Make("PickParticals");
		bike.BikefollowPartical = Make("BikefollowPartical");
		Make("failCollider", "failCollider").AddComponent<Collider>();
		Make("terrian", "terrian").AddComponent<Collider>();
		PlayerPrefs.SetInt("Level", 1);
		// The first frame runs Start on the bike, after the Level pref is set, so the returned
		// script is ready for OnTriggerEnter.
		Engine.Frame(1f / 60f);
		return bike;
	}

	public static void Run(float seconds)
	{
		// At 60 frames a second, Run(1f) steps 60 frames, Run(6.5f) 390 and Run(0.25f) 15, since i
		// counts while i < seconds·60.
		for (int i = 0; i < seconds * 60f; i++)
		{
			Engine.Frame(1f / 60f);
		}
	}

	// Runs frames until no coroutine waits and the countdown is over.
	public static void Settle(float frame = 1f / 60f)
	{
		// Frame sits left of ||, so every pass runs one frame, and LCtime is checked only once no
		// coroutine is waiting.
		while (Engine.Frame(frame) || StaticFunction.LCtime > 1f)
		{
		}
	}

	public static void Main(string[] args)
	{
		BikeScript bike = BuildLevel();
		// Each argument names an object to ride into, in order, with one simulated second between
		// hits so coroutines started by a hit can advance.
		foreach (string name in args)
		{
			GameObject target = GameObject.Find(name);
			if (target == null)
			{
				Console.WriteLine("No " + name + " in the scene: skipped");
				continue;
			}
			bike.OnTriggerEnter(target.GetComponent<Collider>());
			Run(1f);
		}
		Settle();
		Print("ScoreText", bike.ScoreText.text);
		Print("LCScoreText", bike.LCScoreText.text);
		Print("LCTimerText", bike.LCTimerText.text);
		Print("StarCollection", StaticFunction.StarCollection);
		// A star counts as lit only when its Image shows the ActiveStar sprite and its Animator's
		// starActive flag is set.
		Print("Stars lit", bike.Star.Count(s => s.sprite == bike.ActiveStar && s.gameObject.GetComponent<Animator>().GetBool("starActive")));
		Print("CompletedLevel", PlayerPrefs.GetInt("CompletedLevel"));
		Print("LevelCompletePanel active", bike.LevelCompletePanel.activeSelf);
		Print("LevelFailedPanel active", bike.LevelFailedPanel.activeSelf);
		Print("NextButton active", bike.NextButton.activeSelf);
	}

	static void Print(string what, object value) => Console.WriteLine(what + ": " + value);
}
