/*
 * Shows a brief banner for an unlocked achievement, a reached aim or a boss coin reward. Show,
 * ShowStar and ShowBoss each fill the logo and text, set timer to 3 seconds, move the panel to its
 * start offset and activate it. Update then slides the panel in, holds it, and hides it when the
 * timer runs out. Only Show also stamps the unlock time, logs analytics and appends to
 * gotAtSession, which StartGame empties.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AchieveGotController : MonoBehaviour {

	public AchievesScreenController controller;

	public Image logo;
	public Text text;
	public AudioSource snd_hohoho;

	public Sprite starSprite;
	public Sprite coinSprite;

	/// <summary>
	/// -100 marks the idle state, so Update hides the panel once per countdown rather than every
	/// frame.
	/// </summary>
	private float timer=-100f;

	public List<AchievesScreenController.AchieveInfo> gotAtSession = new List<AchievesScreenController.AchieveInfo>();

	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (timer > 0f) {
			timer-=Time.deltaTime;
			// Slide-in over the first half second: y = (2.5-timer)*50, so timer 3 gives -25, 2.8
			// gives -15 and 2.5 gives 0.
			if (timer>2.5f)
				gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,(2.5f-timer)*50f);
			else
				gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0f);
		}
		else if (timer<=0f && timer>-100f) {
			gameObject.SetActive(false);		
			timer=-100f;
		}
	}

	public void StartGame() {
		if (gotAtSession != null)
						gotAtSession.Clear ();
	}

	public void Show(string name) {
	
		AchievesScreenController.AchieveInfo info = controller.getAchieve (name);

		// If getAchieve does not know the name, the whole call does nothing.
		if (info != null) {		
		
			snd_hohoho.Play();

			// Whole seconds since the Unix epoch in UTC.
			System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);         
			controller.lastAchieve = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;		
			PlayerPrefs.SetInt("lastAchieve",controller.lastAchieve);	

			if (!Application.isEditor)				
				FlurryAgent.Instance.logEvent("Got Achieve", new Dictionary<string, string>() {{"id" , name}});	
			Camera.main.GetComponent<GoogleAnalyticsV3>().LogEvent(new EventHitBuilder().SetEventCategory("Achieve").SetEventAction("Unlocked").SetEventLabel(name));

			gotAtSession.Add(info);

			text.text = info.sdesc;

			Sprite s = controller.getSprite (info.index);
			if (s != null)
				logo.sprite = controller.getSprite (info.index);
			else
				logo.sprite = null;

			timer = 3f;
			gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,(2.5f-timer)*50f);
			gameObject.SetActive (true);
		}
	}

	public void ShowStar(int price) {
		snd_hohoho.Play();

		if (!Application.isEditor)
			FlurryAgent.Instance.logEvent("Got Aim", new Dictionary<string, string>() {{"price" , price+""}});
		Camera.main.GetComponent<GoogleAnalyticsV3>().LogEvent(new EventHitBuilder().SetEventCategory("Aim").SetEventAction("Reached").SetEventLabel(price+"").SetEventValue(price));

		logo.sprite = starSprite;
		text.text = string.Format(Localizator.s("aim_got"), price);	
		
		timer = 3f;
		gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,(2.5f-timer)*50f);
		gameObject.SetActive (true);
	}

	public void ShowBoss(int coins){
		
		logo.sprite = coinSprite;
		text.text = "+!"+coins;		
		timer = 3f;
		gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,(2.5f-timer)*50f);
		gameObject.SetActive (true);
	}
}
