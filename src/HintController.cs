/*
 * Shows one-time tutorial hints. Each hint method runs only while its PlayerPrefs flag, and for
 * most an in-session flag too, is still unset. It then sets the flag, activates this overlay,
 * writes localized text into one of four text fields and moves the highlight image over the
 * target. Screen UI targets are placed from the centre of their anchors, world objects through
 * Camera.main, and most hints pause the game. go closes a hint and unpauses only after
 * showTimeHint has run and its 2-second delay has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintController : MonoBehaviour {

	public GameController controller;
	public RectTransform img;
	public Text txt;
	public Text txt2;
	public Text txt3;
	public Text txt4;
	public CanvasGroup area;
	public GameObject arrow1;
	public GameObject arrow2;
	private bool rabbitHintShowed = false;
	public int waitFor = 0;
	private bool canClose = false;
	private bool moneyShowed = false;
	private bool lifesShowed = false;
	private bool superShowed = false;
	private bool boss1Showed = false;

	//upgr
	public GameObject menubtn;
	public GameObject upgr;
	public GameObject upgr2;

	//main
	public GameObject money;
	public GameObject lifes;
	public GameObject super;




	// Use this for initialization
	void Start () {
		// The overlay starts hidden; each hint method activates it again.
		this.gameObject.SetActive (false);

		// The highlight image is a square whose side is twice the screen width.
		img.sizeDelta = new Vector2 (Screen.width*2, Screen.width*2);
	}
	float tScale = 1;
	/// <summary>
	/// Starts negative, so the timer does not block go before any hint has set it.
	/// </summary>
	float clickTimer = -10;

	// Update is called once per frame
	void Update () {
		if (clickTimer > 0) {
			clickTimer -= Time.deltaTime;
		}
	}

	public void go()
	{
		// canClose is set only by showTimeHint, and clickTimer then blocks closing for the next 2
		// seconds.
		if (clickTimer <= 0 && canClose) {
			this.gameObject.SetActive (false);
			controller.isPaused = false;
		}
	}

	public void UpdateHint()
	{
		// Runs only while its PlayerPrefs flag is unset and the upgrade screen reports that
		// something can be bought. Unlike most hints it does not pause the game.
		if (PlayerPrefs.GetInt ("isShowedHintUpgrade", 0) == 0 && controller.UpgradeScreen.GetComponent<UpgradeScreenController> ().canBuySmth ()) {
			PlayerPrefs.SetInt ("isShowedHintUpgrade", 1);

			this.gameObject.SetActive (true);
			txt.text = Localizator.s ("upgrades_hint1");
			txt2.text = "";
			txt3.text = "";
			txt4.text = "";

			// The midpoint of the anchors is a normalized screen position; e.g. anchors from 0.9
			// to 1.0 on x place the image at 0.95 × Screen.width.
			Vector2 t_a = (menubtn.GetComponent<RectTransform> ().anchorMax + menubtn.GetComponent<RectTransform> ().anchorMin) / 2;

			img.anchoredPosition = new Vector2 (Screen.width * t_a.x, Screen.height * t_a.y);

			// The upgrade tutorial advances 1 → MenuClicked → 2 → UpgradeClicked → 0. Each step
			// runs only if the previous one set waitFor.
			waitFor = 1;
			canClose = false;
			// Clicks pass through the overlay, so the highlighted button underneath can be pressed
			// to advance the tutorial.
			area.blocksRaycasts = false;
			arrow1.SetActive (true);
			arrow2.SetActive (false);
		}
	}

	public void MenuClicked()
	{
		if (waitFor == 1) {
			this.gameObject.SetActive (true);
			txt.text = "";
			txt2.text = Localizator.s ("upgrades_hint2");
			txt3.text = "";
			txt4.text = "";

			Vector2 t_a = (upgr.GetComponent<RectTransform> ().anchorMax + upgr.GetComponent<RectTransform> ().anchorMin) / 2;

			img.anchoredPosition = new Vector2 (Screen.width * t_a.x, Screen.height * t_a.y);

			waitFor = 2;
			area.blocksRaycasts = false;
			arrow1.SetActive (true);
			arrow2.SetActive (false);
		}
	}

	public void UpgradeClicked()
	{
		if (waitFor == 2) {
			this.gameObject.SetActive (true);
			txt2.text = "";
			txt.text = Localizator.s ("upgrades_hint3");
			txt3.text = "";
			txt4.text = "";

			Vector2 t_a = (upgr2.GetComponent<RectTransform> ().anchorMax + upgr2.GetComponent<RectTransform> ().anchorMin) / 2;

			// The highlight sits 10% of the screen height above the button's anchor centre.
			img.anchoredPosition = new Vector2 (Screen.width * t_a.x, Screen.height * (t_a.y+0.1f));

			area.blocksRaycasts = false;
			showTimeHint ();
			// Resetting waitFor ends the upgrade sequence, so later upgrade clicks no longer show
			// this hint again.
			waitFor = 0;
			arrow1.SetActive (true);
			arrow2.SetActive (false);
		}
	}

	/// <summary>
	/// Closes the overlay at once, without the delay or canClose check that go applies.
	/// </summary>
	public void closeUpgrade()
	{
		this.gameObject.SetActive(false);
		controller.isPaused = false;
	}

	public void ShowEmma(GrandDaughterController emma)
	{
		if (PlayerPrefs.GetInt ("isShowedHintEmma", 0) == 0) {
			PlayerPrefs.SetInt ("isShowedHintEmma", 1);

			this.gameObject.SetActive(true);
			controller.isPaused = true;
			txt.text = Localizator.s ("emma_hint");
			txt2.text = "";
			txt3.text = "";
			txt4.text = "";

			// A world point 0.7 units above Emma is converted to screen pixels for the highlight.
			var pos = Camera.main.WorldToScreenPoint (emma.transform.position+new Vector3(0, 0.7f, 0));

			img.anchoredPosition = new Vector2 (pos.x, pos.y);

			// Neither 5 nor 6 matches a tutorial step, so these hints cancel any pending upgrade
			// sequence.
			waitFor = 5;
			showTimeHint ();
			// Here the overlay blocks clicks, so the game underneath can't be touched until the
			// hint closes.
			area.blocksRaycasts = true;
			arrow1.SetActive (true);
			arrow2.SetActive (false);
		}
	}

	public void RabbitHint(Transform rabbit)
	{
		if (!rabbitHintShowed && PlayerPrefs.GetInt ("isShowedHintRabbit", 0) == 0) {
			PlayerPrefs.SetInt ("isShowedHintRabbit", 1);

			this.gameObject.SetActive(true);
			rabbitHintShowed = true;
			controller.isPaused = true;
			txt2.text = Localizator.s ("rabbit_hint");
			txt.text = "";
			txt3.text = "";
			txt4.text = "";

			var pos = Camera.main.WorldToScreenPoint (rabbit.position+new Vector3(0, 0.25f, 0));

			img.anchoredPosition = new Vector2 (pos.x, pos.y);

			waitFor = 5;
			showTimeHint ();
			area.blocksRaycasts = true;
			arrow1.SetActive (true);
			arrow2.SetActive (false);
		}
	}

	public void ShowMoney()
	{
		if (!moneyShowed && PlayerPrefs.GetInt ("isShowedHintMoney", 0) == 0) {
			moneyShowed = true;
			PlayerPrefs.SetInt ("isShowedHintMoney", 1);

			this.gameObject.SetActive(true);
			controller.isPaused = true;
			txt.text = "";
			txt2.text = "";
			txt3.text = Localizator.s ("money_hint");
			txt4.text = "";

			Vector2 t_a = (money.GetComponent<RectTransform> ().anchorMax + money.GetComponent<RectTransform> ().anchorMin) / 2;

			img.anchoredPosition = new Vector2 (Screen.width * t_a.x, Screen.height * t_a.y);

			waitFor = 6;
			showTimeHint ();
			area.blocksRaycasts = true;
			// Both arrows are hidden for the money and lives hints.
			arrow1.SetActive (false);
			arrow2.SetActive (false);

		}
	}

	public void ShowLifes()
	{
		if (!lifesShowed && PlayerPrefs.GetInt ("isShowedHintLife", 0) == 0) {
			lifesShowed = true;
			PlayerPrefs.SetInt ("isShowedHintLife", 1);

			this.gameObject.SetActive(true);
			controller.isPaused = true;
			txt.text = "";
			txt2.text = "";
			txt3.text = "";
			txt4.text = Localizator.s ("lifes_hint");

			Vector2 t_a = (lifes.GetComponent<RectTransform> ().anchorMax + lifes.GetComponent<RectTransform> ().anchorMin) / 2;

			img.anchoredPosition = new Vector2 (Screen.width * t_a.x, Screen.height * t_a.y);

			waitFor = 6;
			showTimeHint ();
			area.blocksRaycasts = true;
			arrow1.SetActive (false);
			arrow2.SetActive (false);
		}
	}

	public void ShowSuper()
	{
		if (!superShowed && PlayerPrefs.GetInt ("isShowedHintSuper", 0) == 0) {
			superShowed = true;
			PlayerPrefs.SetInt ("isShowedHintSuper", 1);

			this.gameObject.SetActive(true);
			controller.isPaused = true;
			txt.text = Localizator.s ("super_hint");
			txt2.text = "";
			txt3.text = "";
			txt4.text = "";

			Vector2 t_a = (super.GetComponent<RectTransform> ().anchorMax + super.GetComponent<RectTransform> ().anchorMin) / 2;

			img.anchoredPosition = new Vector2 (Screen.width * t_a.x, Screen.height * t_a.y);

			waitFor = 6;
			showTimeHint ();
			area.blocksRaycasts = true;
			arrow1.SetActive (true);
			arrow2.SetActive (false);

		}
	}

	public void ShowBoss1(Transform boss)
	{
		if (!boss1Showed && PlayerPrefs.GetInt ("isShowedHintBoss1", 0) == 0) {
			boss1Showed = true;
			PlayerPrefs.SetInt ("isShowedHintBoss1", 1);

			this.gameObject.SetActive(true);
			controller.isPaused = true;
			txt2.text = Localizator.s ("boss1_hint");
			txt.text = "";
			txt3.text = "";
			txt4.text = "";

			var pos = Camera.main.WorldToScreenPoint (boss.position+new Vector3(0, 0.9f, 0));

			img.anchoredPosition = new Vector2 (pos.x, pos.y);

			waitFor = 6;
			showTimeHint ();
			area.blocksRaycasts = true;
			arrow1.SetActive (true);
			arrow2.SetActive (false);

		}
	}

	void showTimeHint()
	{
		// Closing becomes possible, but only once Update has counted these 2 seconds down.
		clickTimer = 2;
		canClose = true;
	}
}
