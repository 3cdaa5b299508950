/*
 * Drops a meteor from 10 units above and 3 left of a random target and covers the path in ten
 * frames. On arrival it plays the explosion, uses the rock crater sprite below x 5 and the land
 * sprite otherwise, shakes the main camera, and hits every spawner child within 2 units for 100.
 * startFire arms a 3 or 4 second timer that relaunches after each impact until stopFire.
 */
using UnityEngine;

public class MeteorController : MonoBehaviour {
	private Vector3 target;
	private Vector3 step;
	private bool isEnabled = false;
	private bool isExploded = false;
	private float stepf;
	private float timer = -10;
	public GameObject spawner;
	public GameObject bosses;
	public AudioSource sound;
	public Sprite rockVoronka;
	public Sprite landVoronka;
	
	// Update is called once per frame
	void Update () {
		// A timer of -10 is idle. A positive timer counts down and fires once when it crosses 0,
		// then returns to idle.
		if (timer < 0 && timer > -10) {
			timer = -10;
			Fire ();			
		} else {
			timer -= Time.deltaTime;
		}
		if (isEnabled || !isExploded) {
			if ((target - transform.position).magnitude < stepf) {
				if (!isExploded) {
					isExploded = true;
					if (target.x < 5) {
						transform.GetChild (2).GetComponent<SpriteRenderer> ().sprite = rockVoronka;
					} else {
						transform.GetChild (2).GetComponent<SpriteRenderer> ().sprite = landVoronka;
					}
					GetComponent<Animator> ().Play ("MeteorExplode");
					transform.position = target;
					if (isEnabled) {
						timer = Random.Range (3, 5);
					}
					Hit ();
					Camera.main.GetComponent<Shaker> ().Shake ();
				}
			} else {
				transform.position += step;
			}
		}
	}
	public void Fire() {
		GetComponent<Animator> ().Play ("MeteorFlight");
		// The integer overload of Random.Range excludes its top, so target x is a whole number
		// from -4 to 6, while y is any float in its range.
		target = new Vector3(Random.Range(-4, 7), Random.Range(-1.5f, 2.5f), 0);
		transform.position = target + new Vector3 (-3, 10);
		step = (target - transform.position) / 10;
		stepf = step.magnitude;
		isExploded = false;
	}

	public void startFire() {
		isEnabled = true;
		timer = Random.Range(3, 5);
	}

	public void stopFire() {
		isEnabled = false;
		timer = -10;
	}

	public void Explode() {
	}

	public void Hit() {
		sound.Play();
		foreach (Transform rabbit in spawner.transform) {
			Vector3 rabbitPos = rabbit.position - transform.position;
			if (rabbitPos.magnitude < 2) {
				rabbit.gameObject.GetComponent<RabbitController> ().Hit (100); 
			}
		}
	}
}
