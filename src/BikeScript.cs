/*
 * Runs a bike level's outcome. Trigger contacts with star, fail and terrain colliders feed score
 * and star counts into the static StaticFunction fields, and a third star or any fail contact
 * starts a coroutine. That coroutine slows time, shows a panel and may show ads once. After a win
 * it copies StaticFunction.Time into LCtime, and Update then drains that value as an animated
 * timer while adding a time bonus and lighting up to three stars.
 */
using System.Collections;
using admob;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class BikeScript : MonoBehaviour
{
	public GameObject NextButton;
	
	public BikeScript bikeScript;
	
	[Header("Level Complete and Faild Info Panel ")]
	public GameObject LevelFaidInfo;
	
	public GameObject LevelFaidInfo_two;
	
	public GameObject LevelCompleteInfo;
	
	public bool isCrash;
	
	[Separator("Level Complete Handler")]
	public Text LCScoreText;
	
	public Text LCTimerText;
	
	public Image[] Star;
	
	public Sprite ActiveStar;
	
	public Sprite DesActiveStar;
	
	public GameObject PickParticals;
	
	public GameObject BikefollowPartical;
	
	private GameplayHandler gameplayHandler;
	
	public GameObject LevelCompletePanel;
	
	public GameObject LevelFailedPanel;
	
	public Sprite newIcon;
	
	public Text ScoreText;
	
	private float timeBonus;
	
	private bool ads;

	/// <summary>
	/// Resets the shared statics on scene load; Update's tally stays idle because LCtime starts at
	/// 0.
	/// </summary>
	private void Start()
	{
		StaticFunction.StarCounter = 0;
		gameplayHandler = new GameplayHandler();
		StaticFunction.Time = 300f;
		StaticFunction.score = 0;
		StaticFunction.LCtime = 0f;
		StaticFunction.StarCounter = 0;
		StaticFunction.IsGamePlay = false;
		StaticFunction.LCScore = 0;
		StaticFunction.StarCollection = 0;
	}

	private void Update()
	{
		// Runs only after LevelComeplete sets LCtime; draining 80 timer seconds per second of
		// scaled time, a value of 300 empties in about 3.75 s.
		if (StaticFunction.LCtime > 1f)
		{
			// LCScore is rebuilt from score each frame, so the bonus below is added once to the
			// running total rather than compounded.
			StaticFunction.LCScore = StaticFunction.score;
			StaticFunction.LCtime = System.Math.Max(StaticFunction.LCtime - Time.deltaTime * 80f, 0f);
			int mint = (int)StaticFunction.LCtime / 60;
			int sec = (int)StaticFunction.LCtime % 60;
			// Seconds are not zero-padded, e.g. 125 shows as 2:5.
			LCTimerText.text = mint + ":" + sec;
			if (StaticFunction.LCtime < 1f)
			{
				NextButton.SetActive(true);
			}
			// timeBonus grows by Time each 1/60 s of scaled time, so it is the same at any frame rate.
			timeBonus += StaticFunction.Time * Time.deltaTime * 60f;
			StaticFunction.LCScore += (int)timeBonus / 10;
			LCScoreText.text = StaticFunction.LCScore + "";
			// Thresholds are checked in ascending order, so StarCollection ends as the highest one
			// passed, e.g. a score of 2500 gives 2.
			if (StaticFunction.LCScore > 1000)
			{
				Star[0].gameObject.GetComponent<Animator>().SetBool("starActive", true);
				Star[0].sprite = ActiveStar;
				StaticFunction.StarCollection = 1;
				Debug.Log("Star Collection " + StaticFunction.StarCollection);
			}
			if (StaticFunction.LCScore > 2000)
			{
				Star[1].gameObject.GetComponent<Animator>().SetBool("starActive", true);
				Star[1].sprite = ActiveStar;
				StaticFunction.StarCollection = 2;
				Debug.Log("Star Collection " + StaticFunction.StarCollection);
			}
			if (StaticFunction.LCScore > 4000)
			{
				Star[2].gameObject.GetComponent<Animator>().SetBool("starActive", true);
				Star[2].sprite = ActiveStar;
				StaticFunction.StarCollection = 3;
				Debug.Log("Star Collection " + StaticFunction.StarCollection);
			}
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.tag == "star")
		{
			Instantiate(PickParticals, other.transform.position, other.transform.rotation);
			Instantiate(BikefollowPartical, transform.position, transform.rotation);
			other.gameObject.GetComponent<bl_MiniMapItem>().Icon = newIcon;
			other.gameObject.GetComponent<bl_MiniMapItem>().IconColor = Color.red;
			other.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(destroyGo: true);
			other.gameObject.GetComponent<bl_MiniMapItem>().CreateIcon();
			other.gameObject.GetComponent<bl_MiniMapItem>().Size = 10f;
			// Retagging keeps the same star from being counted again on a later contact.
			other.gameObject.tag = "empty";
			StaticFunction.score += 500;
			ScoreText.text = StaticFunction.score + "";
			StaticFunction.StarCounter++;
			// The third star picked up, when the counter reaches 3, starts level completion.
			if (StaticFunction.StarCounter > 2)
			{
				StartCoroutine(LevelComeplete());
			}
			print(other.tag);
		}
		// isCrash picks which info object LevelFailed shows: terrain contact shows
		// LevelFaidInfo_two, and a fail collider shows LevelFaidInfo.
		if (other.tag == "failCollider")
		{
			isCrash = false;
			StartCoroutine(LevelFailed());
		}
		if (other.tag == "terrian")
		{
			isCrash = true;
			StartCoroutine(LevelFailed());
		}
	}

	private IEnumerator LevelFailed()
	{
		if (isCrash)
		{
			LevelFaidInfo_two.SetActive(true);
		}
		else
		{
			LevelFaidInfo.SetActive(true);
		}
		// WaitForSeconds counts scaled time, so at 0.15 scale the half-second pause lasts about
		// 3.3 real seconds.
		Time.timeScale = 0.15f;
		yield return new WaitForSeconds(0.5f);
		LevelFaidInfo.SetActive(false);
		LevelFaidInfo_two.SetActive(false);
		Time.timeScale = 1f;
		LevelFailedPanel.SetActive(true);
		// The ads flag limits ads to one showing per instance of this component, and a stored
		// ADSUNLOCK key skips them entirely.
		if (!PlayerPrefs.HasKey("ADSUNLOCK") && !ads)
		{
			Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.BOTTOM_LEFT, 0, "defaultBanner");
			if (Admob.Instance().isInterstitialReady())
			{
				Admob.Instance().loadInterstitial();
				Admob.Instance().showInterstitial();
			}
			else if (HZInterstitialAd.IsAvailable())
			{
				HZInterstitialAd.fetch();
				HZInterstitialAd.show();
			}
			ads = true;
		}
		StaticFunction.SoundEffects = true;
	}

	public IEnumerator LevelComeplete()
	{
		// CompletedLevel only moves up to the current Level, so replaying an earlier level leaves
		// it unchanged.
		if (PlayerPrefs.GetInt("CompletedLevel") < PlayerPrefs.GetInt("Level"))
		{
			PlayerPrefs.SetInt("CompletedLevel", PlayerPrefs.GetInt("Level"));
			Debug.Log("Completed Level " + PlayerPrefs.GetInt("CompletedLevel"));
		}
		else if (PlayerPrefs.GetInt("CompletedLevel") >= PlayerPrefs.GetInt("Level"))
		{
			StaticFunction.StarCollection = 1;
			Debug.Log("Completed Level " + PlayerPrefs.GetInt("CompletedLevel"));
		}
		// Retagging fail and terrain objects stops OnTriggerEnter from starting LevelFailed during
		// the win sequence.
		GameObject[] failCollider = GameObject.FindGameObjectsWithTag("failCollider");
		for (int i = 0; i < failCollider.Length; i++)
		{
			failCollider[i].tag = "empty";
		}
		GameObject[] failCollider_two = GameObject.FindGameObjectsWithTag("terrian");
		for (int i = 0; i < failCollider_two.Length; i++)
		{
			failCollider_two[i].tag = "empty";
		}
		LevelCompleteInfo.SetActive(true);
		Time.timeScale = 0.15f;
		// At 0.15 scale this one-second wait is about 6.7 real seconds.
		yield return new WaitForSeconds(1f);
		Time.timeScale = 1f;
		StaticFunction.SoundEffects = true;
		Debug.Log(StaticFunction.SoundEffects);
		LevelCompleteInfo.SetActive(false);
		LevelCompletePanel.SetActive(true);
		if (!PlayerPrefs.HasKey("ADSUNLOCK") && !ads)
		{
			Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_LEFT, 0, "defaultBanner");
			if (Advertisement.IsReady())
			{
				Advertisement.Show();
			}
			else if (Admob.Instance().isInterstitialReady())
			{
				Admob.Instance().loadInterstitial();
				Admob.Instance().showInterstitial();
			}
			ads = true;
		}
		int mint = (int)StaticFunction.Time / 60;
		int sec = (int)StaticFunction.Time % 60;
		LCTimerText.text = mint + ":" + sec;
		StaticFunction.LCScore = StaticFunction.score;
		yield return new WaitForSeconds(0.3f);
		// Setting LCtime last starts Update's timer drain and score tally; with Time at 300 the
		// countdown begins there.
		StaticFunction.LCtime = StaticFunction.Time;
	}
}
