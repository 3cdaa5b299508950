/*
 * Checks grandpa's thrown irons from tap to landing, the blast's damage falloff, Emmy's automatic
 * shots and the super meter's volley. Tests either tap the field through the host, or pause the
 * game and place rabbits with chosen health. They then fire or explode an iron directly, so the
 * damage can be read from which rabbits survive.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Grandpa's irons, their blast, Emmy's bullets and the super volley.</summary>
public class ShootingTests : GameTest {
	[Fact]
	public void ATapThrowsAnIronInAnArcThatLandsOnTheTarget() {
		GameController game = Play();
		// A tap at this screen point throws nothing.
		Host.Tap(100, 1050);
		Assert.Empty(Irons());

		Vector3 target = new Vector3(3, 0, 0);
		Shoot(target);
		IronController iron = Assert.Single(Irons());
		Host.Wait(0.6f);
		Vector3 p = iron.transform.position;
		Assert.True(p.x > -6 && p.x < 3);
		// Mid-flight the iron is more than 0.5 above the straight line through (-6, -2) and the
		// target (3, 0), so it flies in an arc.
		Assert.True(p.y > -2 + (p.x + 6) * 2 / 9 + 0.5f);
		// Polls for up to four seconds until the iron's scale changes on landing. It lands at
		// double scale within 0.3 of the target, drawn on the Irons layer, and is gone a second
		// later.
		for (int i = 0; i < 100 && iron.transform.localScale.x == 1; i++) {
			Host.Wait(0.04f);
		}
		Assert.Equal(2, iron.transform.localScale.x);
		Assert.InRange((iron.transform.position - target).magnitude, 0, 0.3f);
		Assert.Equal("Irons", iron.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName);
		Host.Wait(1);
		Assert.Empty(Irons());
	}

	[Fact]
	public void BlastDamageFallsOffFromTheCentreToTheEdge() {
		GameController game = Play();
		Host.Type("slider_damage", "10");
		Host.Type("slider_damageLow", "4");
		Host.Type("slider_square", "4");
		game.isPaused = true;
		// Both near rabbits sit 1 unit from the blast, so the hit there is at least 7 and under
		// 7.1. The 0.01-health rabbit 2.1 away survives, so the blast ends within that distance.
		RabbitController killed = Place(new Vector3(1, 0, 0), 7);
		RabbitController hurt = Place(new Vector3(0, 1, 0), 7.1f);
		RabbitController outside = Place(new Vector3(2.1f, 0, 0), 0.01f);
		game.gunGO.GetComponent<GunController>().Shot(Vector3.zero);
		Host.Wait(0.04f);
		IronController iron = Irons()[0];
		iron.transform.position = Vector3.zero;
		iron.Explode();
		Assert.False(killed.IsAlive());
		Assert.True(hurt.IsAlive());
		// The hurt rabbit's body sprite changes to show damage.
		Assert.Equal("RabbitBody_2", hurt.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(outside.IsAlive());
	}

	[Fact]
	public void AShotIntoTheWaterSplashesAndHurtsNothing() {
		GameController game = Play();
		Overpower();
		Host.Wait(3);
		Shoot(new Vector3(0, -3, 0));
		IronController iron = Irons()[0];
		Host.Wait(2.5f);
		// The splash is drawn on the Rabbits layer and kills nothing, even when overpowered.
		Assert.Equal("Rabbits", iron.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName);
		Assert.Equal("0", Text("deathText"));
	}

	[Fact]
	public void EmmyShootsRabbitsInHerReach() {
		GameController game = Play();
		game.isPaused = true;
		RabbitController near = Place(new Vector3(-2, 1.5f, 0), 0.5f);
		// While paused, Emmy holds fire. Half a second after unpausing, the nearby rabbit is dead,
		// killAllDaughter is 1 and her gun has turned.
		Host.Wait(0.1f);
		Assert.True(near.IsAlive());
		game.isPaused = false;
		Host.Wait(0.5f);
		Assert.False(near.IsAlive());
		Assert.Equal(1, PlayerPrefs.GetInt("killAllDaughter"));
		Assert.NotEqual(0, Obj("EmmyGun").transform.eulerAngles.z);
	}

	[Fact]
	public void AFullSuperMeterFiresSixtyCriticalIrons() {
		Play(100000);
		// The meter is nearly full at 27.5 seconds and fires within the next second: 60 critical
		// irons at once, which empty it.
		Host.Wait(27.5f);
		Assert.InRange(Get<Image>("SuperTop").fillAmount, 0.95f, 1);
		Assert.DoesNotContain(Irons(), i => i.isCrit);
		Host.Wait(1);
		Assert.Equal(60, Irons().Count(i => i.isCrit));
		Assert.InRange(Get<Image>("SuperTop").fillAmount, 0, 0.05f);
		Host.Wait(4);
		Assert.DoesNotContain(Irons(), i => i.isCrit);
		// Four seconds later the volley is gone. About 29.5 seconds after the volley the meter is
		// back between 0.9 and 0.99, and it fires again within 1.5 more seconds.
		Host.Wait(25.5f);
		Assert.InRange(Get<Image>("SuperTop").fillAmount, 0.9f, 0.99f);
		Host.Wait(1.5f);
		Assert.InRange(Get<Image>("SuperTop").fillAmount, 0, 0.05f);
	}
}
