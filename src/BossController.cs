/*
 * Base for boss enemies whose subclasses implement Launch and Hit, drawing health on a bar held by
 * the first child object. Die awards coins, notifies the game controller, increments a saved kill
 * count, logs an analytics event and grants achievements at 50 and 100 kills. Subclasses must set
 * controller before Die runs.
 */
using UnityEngine;

public abstract class BossController : MonoBehaviour 
{
	protected SpawnerController controller;
	public AchieveGotController gcontrol;
	protected bool isInAction;
	public AudioSource sound_super,sound_death;
	public abstract void Launch(SpawnerController controller, float _y, float _speed, float health, float _tY);

	public abstract void Hit(float damage);



	/// <summary>
	/// proc becomes the fill's x scale, so 0.5 draws half width; zero or below hides the bar.
	/// </summary>
	protected void setProgress(float proc)
	{
		if (proc <= 0)
		{
			transform.GetChild(0).gameObject.SetActive(false);
			return;
		}
		else
		{
			transform.GetChild(0).gameObject.SetActive(true);
			transform.GetChild(0).GetChild(1).localScale = new Vector3(proc,1,1);
		}
	}



	protected void showProgress()
	{
		transform.GetChild(0).gameObject.GetComponent<Animator>().Play("BossProgShow");
	}


	public void Die(int coins, int bossid)
	{
		sound_death.Play();
		controller.AddScore(false, coins);
		gcontrol.ShowBoss(coins);
		controller.gameController.setBossDie();
		int killed = PlayerPrefs.GetInt("cntBossesKilled", 0);
		killed += 1;
		PlayerPrefs.SetInt("cntBossesKilled", killed);
		
		controller.gameController.gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("KillBoss").SetEventAction("Kill").SetEventLabel("Boss_"+bossid).SetEventValue(bossid));

		// Both checks run on every later kill, so these achievements are requested again each
		// time.
		if (killed >= 50)
		{
			controller.gameController.GotAchieve("bossAchieve_6");
		}
		if (killed >= 100)
		{
			controller.gameController.GotAchieve("bossAchieve_7");
		}
	}



	public void Hide()
	{
		gameObject.SetActive(false);
	}

}
