/*
 * Strikes lightning on a timer of 5 to 9 whole seconds, since integer Random.Range excludes its
 * top. Each strike picks a random living rabbit left of x 6 among the spawner's children, moves
 * there, kills it and plays the animation, camera shake and sound. startThunderAt plays the same
 * effect at a given point without killing anything.
 */
using System.Collections.Generic;
using UnityEngine;

public class Thunders : MonoBehaviour {
	public GameObject thunder;
	public SpawnerController spawner;
	public AudioSource sound;
	// Use this for initialization
	private float timer = 0;
	void Start () {
		fireThunder ();

	}

	public void fireThunder() {
		timer = Random.Range (5, 10);
	}

	public void makeThunder() {
		int i = 0;
		// Holds child indices so the pick maps back through GetChild; i counts every child to keep
		// them aligned.
		List<int> rabbitChance = new List<int> ();
		foreach (Transform rabbit in spawner.transform) {
			Vector3 pos = rabbit.transform.position;
			if (pos.x < 6 && rabbit.GetComponent<RabbitController>().IsAlive()) {
				rabbitChance.Add (i);
			}
			i++;
		}
		if (rabbitChance.Count > 0) {
			GameObject rabbit = spawner.transform.GetChild (rabbitChance [Random.Range (0, rabbitChance.Count)])
				.gameObject;
			
			transform.position = rabbit.transform.position;
			rabbit.GetComponent<RabbitController> ().Die (false);
			GetComponent<Animator> ().Play ("Thunder");
			Camera.main.GetComponent<Shaker> ().Shake ();
			sound.Play ();
		}
	}

	public void startThunderAt(Vector3 p) {
		transform.position = p;
		GetComponent<Animator> ().Play ("Thunder");
		Camera.main.GetComponent<Shaker> ().Shake ();
		sound.Play ();
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		if (timer < 0) {
			makeThunder ();
			fireThunder ();
		}
	}
}
