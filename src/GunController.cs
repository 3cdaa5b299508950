/*
 * Fires the player's gun. Each Shot aims the barrel at the target, takes an inactive projectile
 * from a pool of 50 that grows when all are busy, and launches it with damage, airspeed and area
 * from the controller's PlayerInfo. Targets left of x = -5 are ignored, and some central ones are
 * shifted and marked as misses before launch.
 */
using UnityEngine;

public class GunController : MonoBehaviour
{
	public GameObject gun;
	public GameObject startPoint;
	public GameObject shots;
	public GameObject ironTemplate;
	public GameObject spawner; 
	public GameObject stvol;

	GameController controller;

	public int shotsCnt = 0;
	private float reloadTimer = 0;
	private float s_max;
	public AudioSource snd_shot;

	private System.Collections.Generic.List<GameObject> irons;


	void Start ()
	{
		controller = Camera.main.GetComponent<GameController> ();
		// With startPoint at the origin, S is (9,-5) and s_max = sqrt(2·81/3 + 2·25) = sqrt(104) ≈
		// 10.2; every projectile receives this same value.
		Vector3 S = new Vector3 (9, -5, 0) - startPoint.transform.position;
		s_max = Mathf.Sqrt ((float)(2d * S.x * S.x / 3d + 2d * S.y * S.y));
		S = new Vector3 (9, 5, 0) - startPoint.transform.position;
		shotsCnt = 0;
		irons = new System.Collections.Generic.List<GameObject> ();
		for (int i = 0; i < 50; i++) 
		{
			irons.Add(Instantiate (ironTemplate));
			irons[i].transform.parent = shots.transform;
			irons[i].SetActive (false);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// The reload countdown stops while the game is paused.
		if (!controller.isPaused && reloadTimer > 0)
			reloadTimer -= Time.deltaTime;
	}

	public void Shot(Vector3 target)
	{
		Shot (target, false);
	}

	public void Shot(Vector3 target, bool isCrit)
	{
		if (target.x < -5)
			return;

		bool isMissing = false;
		// Central targets below -2.3 or above 3.5 are flagged as misses. Low ones move 1 lower, and
		// those past ±3 move 2 towards the centre, so (4,-3) becomes (2,-4).
		if (target.x < 5 && target.x > -5 && (target.y < -2.3f || target.y > 3.5f)) 
		{
			isMissing = true;

			if (target.y < -2.3f) {
				target.y -= 1;
			}

			if (target.x > 3) {
				target.x -= 2;
			}
			if (target.x < -3) {
				target.x += 2;
			}
		} else 
		{
			isMissing = false;
			// Only a shot that is not a miss dismisses the on-screen hint.
			controller.HideHint ();
		}

		snd_shot.Play ();




		float angle = Mathf.Atan2 (target.y - startPoint.transform.position.y, target.x - startPoint.transform.position.x)*180f/Mathf.PI;
		// The barrel sprite is turned 25 degrees less than the aim angle.
		stvol.transform.eulerAngles = new Vector3 (0, 0, angle-25);

		int t = -1;
		for (int i = 0; i < irons.Count; i++) {
			if (!irons [i].activeSelf) {
				t = i;
				break;
			}
		}

		if (t == -1) {
			irons.Add(Instantiate (ironTemplate));
			t = (irons.Count-1);
			irons [t].transform.parent = shots.transform;
			irons [t].SetActive (false);
		}


		irons [t].transform.position = startPoint.transform.position;
		irons [t].SetActive (true);

		irons [t].GetComponent<IronController>().Shot (startPoint.transform.position, target, s_max, controller.playerInfo.getDamageWithDoubleKill(isCrit), controller.playerInfo.getAirspeed(), controller.playerInfo.getSquare(), spawner, isMissing);

		GetComponent<Animator>().Play ("GunShot");
		GetComponent<Animator> ().SetTime (0);
	}
}
