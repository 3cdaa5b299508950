/*
 * Exercises each of the five bosses in a running game: when they arrive, what their special does
 * to rabbits, Emmy, the screen or the boss itself, and the achievement, coins and analytics a kill
 * gives. Each test starts a round with Play and brings in a boss by waiting or with MakeBoss. It
 * then advances time with Host.Wait, often in 0.04-second steps inside a bounded loop, so a slow
 * event is waited for without risking an endless test.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>The five bosses: their coming, their specials and what their kills pay.</summary>
public class BossTests : GameTest {
	/// <summary>
	/// Finds a direct child of the named boss by name, or returns null; deeper descendants are not
	/// searched.
	/// </summary>
	static GameObject Part(string boss, string part) {
		foreach (Transform t in Obj(boss).transform) {
			if (t.name == part) {
				return t.gameObject;
			}
		}
		return null;
	}

	[Fact]
	public void MegaRabbitComesAtFiftySecondsAndItsKillPaysTwoHundredCoins() {
		// Set before Play so the value is already stored when the round starts.
		PlayerPrefs.SetInt("next_aim", 100000);
		GameController game = Play(100000);
		// 49.5 s is just before the 50-second arrival, and one more second puts it just after.
		Host.Wait(49.5f);
		Assert.False(Obj("Boss1").activeSelf);
		Host.Wait(1);
		Assert.True(Shown("Boss1"));
		Assert.Contains("Boss1 at ", Host.Show());
		Overpower();
		int before = int.Parse(Text("deathText"));
		Shoot(Obj("Boss1").transform.position);
		// Up to 75 steps of 0.04 s, 3 seconds at most, until the achievement flag is set.
		for (int i = 0; i < 75 && PlayerPrefs.GetInt("bossAchieve_1") == 0; i++) {
			Host.Wait(0.04f);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("bossAchieve_1"));
		Assert.Equal("+!200", Text("AchieveGotText"));
		Assert.Equal(1, PlayerPrefs.GetInt("cntBossesKilled"));
		// The range allows the coin label to rise by up to 40 more than the 200 reward.
		Assert.InRange(int.Parse(Text("deathText")) - before, 200, 240);
		Host.Wait(1);
		Assert.False(Obj("Boss1").activeSelf);
		Host.Click("PauseButton");
		Host.Click("MenuPauseButton");
		Assert.True(game.playerInfo.getSkins() >= 200);
	}

	/// <summary>
	/// Each row gives a boss's MakeBoss second, its number and its coin reward.
	/// </summary>
	[Theory]
	[InlineData(180, 2, 2000)]
	[InlineData(310, 3, 2500)]
	[InlineData(440, 4, 4000)]
	[InlineData(570, 5, 5000)]
	public void EveryBossKillUnlocksItsAchievementAndPaysItsCoins(int second, int boss, int coins) {
		PlayerPrefs.SetInt("next_aim", 100000);
		GameController game = Play();
		game.spawner.MakeBoss(second);
		Host.Wait(0.1f);
		// A 100000 hit kills at once, so the reward text and coins are checked without waiting.
		Get<BossController>("Boss" + boss).Hit(100000);
		Assert.Equal("+!" + coins, Text("AchieveGotText"));
		Assert.Equal(1, PlayerPrefs.GetInt("bossAchieve_" + boss));
		Assert.Equal(coins.ToString(), Text("deathText"));
		Host.Wait(1.5f);
		Assert.False(Obj("Boss" + boss).activeSelf);
	}

	[Fact]
	public void MegaRabbitScreamsUpAGrowingBurstOfRabbits() {
		GameController game = Play();
		game.spawner.StopSpawn();
		game.spawner.clearLevel();
		game.spawner.MakeBoss(50);
		GameObject super = Part("Boss1", "Super");
		// Waits up to 400 steps of 0.04 s, 16 seconds in all, for the Super body to show.
		for (int i = 0; i < 400 && !super.activeSelf; i++) {
			Host.Wait(0.04f);
		}
		Assert.True(super.activeSelf);
		Assert.False(Part("Boss1", "Idle").activeSelf);
		Host.Wait(1.5f);
		// Spawning was stopped and the level cleared beforehand, so all 12 rabbits come from the
		// boss's special.
		Assert.Equal(12, Rabbits().Count);
		Assert.False(super.activeSelf);
		Assert.True(Part("Boss1", "Idle").activeSelf);
	}

	[Fact]
	public void HedgehogHitSpeedsUpTheRabbitsNearIt() {
		GameController game = Play();
		game.spawner.StopSpawn();
		game.spawner.MakeBoss(180);
		// (9, -1) is close to the boss, which stands at (10, -2.5); (4, 1) is well away from it.
		RabbitController near = Place(new Vector3(9, -1, 0), 3);
		RabbitController far = Place(new Vector3(4, 1, 0), 3);
		Host.Wait(0.04f);
		Get<BossController>("Boss2").Hit(1);
		Assert.True(near.isDoubled);
		Assert.False(far.isDoubled);
		Assert.True(Part("Boss2", "Super").activeSelf);
	}

	[Fact]
	public void RaccoonHypnotisesEmmyAndWaitsForItsAttackToEnd() {
		GameController game = Play();
		game.spawner.MakeBoss(310);
		Host.Wait(0.08f);
		Assert.True(Part("Boss3", "Super").activeSelf);
		// Emmy's torso is tinted (0.5, 1, 0.5) during the hypnosis and must be back to white
		// within 6 s of the kill.
		Assert.Equal(new Color(0.5f, 1, 0.5f), Get<SpriteRenderer>("EmmyTorso").color);
		Assert.NotEqual(1, Part("Boss3", "Laser").transform.localScale.x);
		float x = Obj("Boss3").transform.position.x;
		Host.Wait(1);
		// The raccoon stands still during its attack and moves left only once the Super body has
		// gone.
		Assert.Equal(x, Obj("Boss3").transform.position.x);
		Host.Wait(1);
		Assert.False(Part("Boss3", "Super").activeSelf);
		Assert.True(Obj("Boss3").transform.position.x < x);
		Get<BossController>("Boss3").Hit(100000);
		Host.Wait(6);
		Assert.Equal(Color.white, Get<SpriteRenderer>("EmmyTorso").color);
	}

	[Fact]
	public void MushroomTwirlsTheScreenWhileItLives() {
		GameController game = Play();
		Twirl twirl = Get<Twirl>("Main Camera");
		Assert.False(twirl.enabled);
		game.spawner.MakeBoss(440);
		Host.Wait(1);
		Assert.True(twirl.enabled);
		// One second after arriving, the twirl angle must lie between 361 and 420.
		Assert.InRange(twirl.angle, 361, 420);
		Get<BossController>("Boss4").Hit(100000);
		Assert.False(twirl.enabled);
	}

	[Fact]
	public void KrakenRisesThenStrikesTheNearestRabbitAndHeals() {
		GameController game = Play();
		game.spawner.StopSpawn();
		game.spawner.MakeBoss(570);
		RabbitController victim = Place(new Vector3(2, 0, 0), 3, 0);
		Transform fill = Part("Boss5", "Progress").transform.GetChild(1);
		Get<BossController>("Boss5").Hit(100);
		// A hit of 100 leaves the fill at 0.8, and the strike on the victim heals it back to 0.9.
		Assert.Equal(0.8f, fill.localScale.x, 3);
		Host.Wait(5);
		// At 5 s the Kraken is down between y -9 and -5.3. By 11 s it has risen near its start y
		// of -2.5 and killed the victim.
		Assert.InRange(Obj("Boss5").transform.position.y, -9, -5.3f);
		Assert.True(victim.IsAlive());
		Host.Wait(6);
		Assert.InRange(Obj("Boss5").transform.position.y, -2.6f, -2);
		Assert.False(victim.IsAlive());
		Assert.Equal(0.9f, fill.localScale.x, 3);

		GameObject super = Part("Boss5", "Super");
		for (int i = 0; i < 300 && !super.activeSelf; i++) {
			Host.Wait(0.04f);
		}
		Get<BossController>("Boss5").Hit(100000);
		Host.Wait(1.5f);
		// A second Kraken after a kill sinks again, so the dive repeats for each new Kraken.
		game.spawner.MakeBoss(570);
		Host.Wait(5);
		Assert.InRange(Obj("Boss5").transform.position.y, -9, -5.3f);
	}

	[Fact]
	public void ABossKillAndALostRoundSendTheirAnalyticsEvents() {
		GameController game = Play();
		string log = Logged(() => {
			game.spawner.MakeBoss(180);
			Host.Wait(0.1f);
			Get<BossController>("Boss2").Hit(100000);
			game.KillAllCitizen();
			Host.Wait(1);
		});
		// The log must hold both the boss-kill event for boss 2 and the end-of-session event of a
		// round lost at time 0.
		Assert.Contains("Analytics: KillBoss/Kill/Boss_2 = 2", log);
		Assert.Contains("Analytics: EndSession/Loosed/time=0", log);
	}
}
