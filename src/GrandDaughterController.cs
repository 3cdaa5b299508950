/*
 * Runs an automatic helper that, while the game is started, unpaused and past its hint, picks a
 * rabbit in range and fires a pooled bullet at it every 1 / getVSpeed() seconds. Hypnose stops
 * this for 7 seconds. On its first frame the body sprites are tinted green and the hypno animation
 * plays. After the timer runs out, during active play, the tint and idle animation are restored
 * and firing resumes. Unless hypnotised, a laugh animation and voice play every 5 to 9 whole
 * seconds, chosen at random.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GrandDaughterController : MonoBehaviour {

	public GameObject startPoint;
	public GameObject bulletTemplate;
	public GameObject shots;
	public GameObject spawner;
	private GameObject rabbit;
	private GameController controller;

	private PlayerInfo playerInfo;
	public AudioSource emma_voice;
	public int shotsCnt = 0;
	private float reloadTimer = 0;

	private List<GameObject> bullets;
	public AudioSource snd_shot;

	public GameObject gun;
	public GameObject gun2;

	private float laughTimer = 0;

	public Transform emmyBody;

	public Animator emmyShot;


	/// <summary>
	/// Seconds of hypnosis left. Hypnose sets it to 7, and it counts down every frame even while
	/// the game is paused.
	/// </summary>
	private float hypnoseTimer;

	private bool hypnosed = false;

	/// <summary>
	/// Left boundary: the search keeps only rabbits with x above it, and Shot ignores targets below
	/// it.
	/// </summary>
	private float minX = -4;

	private bool isFirstShot = true;

	private bool canShot = true;



	// Use this for initialization
	void Start () 
	{
		bullets = new List<GameObject> ();
		for (int i = 0; i < 50; i++) 
		{
			bullets.Add(Instantiate (bulletTemplate));
			bullets[i].transform.parent = shots.transform;
			bullets[i].SetActive (false);
		}
		controller = Camera.main.GetComponent<GameController> ();
		playerInfo = Camera.main.GetComponent<PlayerInfo> ();
		shotsCnt = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{

		if (hypnoseTimer > 0) {
			if (!hypnosed) {
				hypnosed = true;
				// Only the direct children of emmyBody and their own children are tinted; deeper
				// sprites keep their colour.
				foreach (Transform item in emmyBody) {
					if (item.GetComponent<SpriteRenderer> () != null) {
						item.GetComponent<SpriteRenderer> ().color = new Color (0.5f, 1, 0.5f);
					}
					foreach (Transform item2 in item.transform) {
						if (item2.GetComponent<SpriteRenderer> () != null) {
							item2.GetComponent<SpriteRenderer> ().color = new Color (0.5f, 1, 0.5f);
						}
					}
				}
		

				GetComponent<Animator> ().Play ("EmmyHypno");
				gun.transform.eulerAngles = Vector3.zero;
				gun2.transform.eulerAngles = Vector3.zero;
			}

			hypnoseTimer -= Time.deltaTime;
		}

		if (controller.dontShowHint && controller.isStarted && !controller.isPaused) {
			if (laughTimer <= 0) {
				laughTimer = UnityEngine.Random.Range (5, 10);
				if (!hypnosed) {
					GetComponent<Animator> ().Play ("EmmyLaught");
					GetComponent<Animator> ().SetTime (0);
					emma_voice.Play ();
				}
			} else {
				laughTimer -= Time.deltaTime;
			}


			if (hypnoseTimer <= 0) {
				if (hypnosed) {
					hypnosed = false;
					foreach (Transform item in emmyBody) {
						if (item.GetComponent<SpriteRenderer> () != null) {
							item.GetComponent<SpriteRenderer> ().color = Color.white;
						}
						foreach (Transform item2 in item.transform) {
							if (item2.GetComponent<SpriteRenderer> () != null) {
								item2.GetComponent<SpriteRenderer> ().color = Color.white;
							}
						}
					}

					GetComponent<Animator> ().Play ("EmmyIdle");
				}

				if (reloadTimer > 0)
					reloadTimer -= Time.deltaTime;
				else {
					Shot (findClosestRabbit ());
					// The reload interval is the inverse of speed: a getVSpeed() of 2 gives a shot
					// attempt every 0.5 seconds. The timer restarts even when no rabbit was found.
					reloadTimer = 1 / playerInfo.getVSpeed ();
				}
			}
		} else {
			// Outside active play the timer is zeroed, so a shot is attempted on the first
			// eligible frame after play resumes.
			reloadTimer = 0;
		}
	}

	public void Hypnose()
	{
		hypnoseTimer = 7;
	}

	/// <summary>
	/// "Closest" means the smallest x that is still greater than minX and within range of
	/// startPoint. Starting r at 100 ignores rabbits with x of 100 or more.
	/// </summary>
	Vector3 findClosestRabbit()
	{
		float r = 100;
		int curr = 0;
		int s = -1;

		foreach (Transform item in spawner.transform) {
			if (item.gameObject.activeSelf) {
				if (item.transform.position.x < r) {
					if (item.transform.position.x > minX) {
						if ((startPoint.transform.position - item.transform.position).magnitude < playerInfo.getVRadius ()) {
							if (item.GetComponent<RabbitController> ().IsAlive ()) {
								r = item.transform.position.x;
								s = curr;
							}
						}
					}
				}
			}
			curr++;
		}

		if (s >= 0) {
			var pos = spawner.transform.GetChild (s).position;
			rabbit = (spawner.transform.GetChild (s).gameObject);
			return new Vector3 (pos.x, pos.y, 0);
		} else {
			rabbit = null;
			// x = -100 is below minX, so Shot returns without firing.
			return new Vector3 (-100, 0, 0);
		}
	}

	public void Shot(Vector3 target)
	{
		if (target.x < minX)
			return;
		
		// The Emma hint is requested only on the first real shot; HintController also records it
		// in PlayerPrefs.
		if (isFirstShot)
			controller.hintNew.ShowEmma (this);
		
		isFirstShot = false;

		snd_shot.Play ();

		// Reuse the first inactive bullet. If all are active a new one is added, so the pool grows
		// instead of dropping shots.
		int t = -1;

		for (int i = 0; i < bullets.Count; i++) {
			if (!bullets [i].activeSelf) 
			{
				t = i;
				break;
			}
		}

		if (t == -1) {
			bullets.Add (Instantiate (bulletTemplate));
			t = (bullets.Count - 1);
			bullets [t].transform.parent = shots.transform;
		}

		bullets [t].transform.position = startPoint.transform.position;
		bullets [t].SetActive (true);
		float angle = Mathf.Atan2 (target.y - startPoint.transform.position.y, target.x - startPoint.transform.position.x)*180f/Mathf.PI;
		gun.transform.eulerAngles = new Vector3 (0, 0, angle);
		gun2.transform.eulerAngles = new Vector3 (0, 0, angle);
		// Play starts the shot animation only once until setCanShot re-arms it, but the animation
		// is rewound to time 0 on every shot.
		if (canShot) {
			canShot = false;
			emmyShot.Play ("EmmyShot");
		}
		emmyShot.SetTime (0);

		// The rabbit chosen by findClosestRabbit is passed on, so the bullet moves to it and hits
		// it wherever it is when the bullet explodes.
		bullets [t].GetComponent<BulletController> ().Shot (startPoint.transform.position, target, controller.playerInfo.getVDamage(), rabbit);
	}

	public void setCanShot()
	{
		canShot = true;
	}
}
