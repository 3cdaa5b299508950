/*
 * Checks the round's timed weather and the scene's effects. The schedule test fights through a
 * long round with FightUntil and Seconds, which read the on-screen clock, and asserts what each
 * weather stage has switched on or off by that second. Other tests trigger a burn directly with
 * MakeBurn, then check the camera shake and the meteor, and how going to the menu resets the
 * village.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The weather schedule and the game's effects.</summary>
public class WorldTests : GameTest {
	/// <summary>Fights on until the round's clock reaches the second.</summary>
	static void FightUntil(int second) {
		// Runs at most second rounds of Fight(1), stopping once the clock reaches the target; the
		// assertion fails if it never does.
		for (int i = 0; i < second && Seconds() < second; i++) {
			Fight(1);
		}
		Assert.True(Seconds() >= second);
	}

	static double Seconds() {
		// Prefixing "0:" makes the m:ss clock parse as h:m:s, so 2:31 gives 151 seconds.
		return TimeSpan.Parse("0:" + Text("timeText")).TotalSeconds;
	}

	[Fact]
	public void WeatherFollowsTheRoundsSchedule() {
		Play(100000);
		Overpower();
		SpriteRenderer clouds = Get<SpriteRenderer>("Clouds");
		// Clouds appear, still faint, between 69 and 72 seconds. Thunder follows by 92, the fires
		// by 152 and 172, and the burnt level by 271. By 290 the thunder is off and the crater is
		// made, and by 355 the river has turned red. The tornado comes by 401, and between 516 and
		// 530 the thunder returns and the meteor moves.
		FightUntil(69);
		Assert.False(clouds.enabled);
		FightUntil(72);
		Assert.True(clouds.enabled);
		Assert.InRange(clouds.color.a, 0.01f, 0.2f);
		Assert.False(Obj("Thunders").activeSelf);
		FightUntil(92);
		Assert.True(Obj("Thunders").activeSelf);
		FightUntil(152);
		Assert.True(Obj("TreeFire").activeSelf && Obj("Fire1").activeSelf);
		Assert.False(Obj("Fire2").activeSelf);
		FightUntil(172);
		Assert.True(Obj("Fire3").activeSelf);
		FightUntil(271);
		Assert.Equal("level_burnt", Get<SpriteRenderer>("Level").sprite.name);
		Assert.False(Obj("TreeFire").activeSelf);
		FightUntil(290);
		Assert.False(Obj("Thunders").activeSelf);
		Assert.NotNull(Get<SpriteRenderer>("Crater").sprite);
		FightUntil(355);
		Color lava = Get<SpriteRenderer>("River").color;
		Assert.InRange(lava.r, 0.09f, 0.11f);
		Assert.InRange(lava.b, -0.01f, 0.01f);
		Assert.False(Obj("Funnel").activeSelf);
		FightUntil(401);
		Assert.True(Obj("Funnel").activeSelf);
		Assert.True(Get<AudioSource>("TornadoSound").isPlaying);
		FightUntil(516);
		Assert.False(Obj("Thunders").activeSelf);
		Vector3 meteor = Obj("Meteor").transform.position;
		FightUntil(530);
		Assert.True(Obj("Thunders").activeSelf);
		Assert.NotEqual(meteor, Obj("Meteor").transform.position);
		// The tornado's MAX_PAUSE reads 10 at this stage.
		Assert.Equal(10, Get<TornadoController>("Tornado").MAX_PAUSE);
	}

	[Fact]
	public void AThunderShakesTheCameraAndTheMenuResetsTheBurntVillage() {
		GameController game = Play();
		game.MakeBurn();
		Host.Wait(0.04f);
		// The camera rests at (0, 0, -10); a burn moves it at once, and it settles within a
		// second.
		Vector3 rest = new Vector3(0, 0, -10);
		Assert.NotEqual(0, (Camera.main.transform.position - rest).magnitude);
		Host.Wait(1);
		Assert.Equal(0, (Camera.main.transform.position - rest).magnitude);
		Assert.Equal("tree_burnt", Get<SpriteRenderer>("Tree").sprite.name);
		Host.Click("PauseButton");
		Host.Click("MenuPauseButton");
		// Going to the menu restores the tree, stops the thunder and leaves the meteor where it
		// is.
		Assert.Equal("tree", Get<SpriteRenderer>("Tree").sprite.name);
		Assert.False(Obj("Thunders").activeSelf);
		Vector3 meteor = Obj("Meteor").transform.position;
		Host.Wait(5);
		Assert.Equal(meteor, Obj("Meteor").transform.position);
	}

	[Fact]
	public void AMeteorFallingWhenTheWeatherStopsStillLands() {
		GameController game = Play();
		game.MakeBurn();
		Transform meteor = Obj("Meteor").transform;
		Vector3 start = meteor.position;
		// Waits up to six seconds for the meteor to start falling, then leaves for the menu; the
		// crater still appears, so a falling meteor finishes its landing.
		for (int i = 0; i < 150 && meteor.position.Equals(start); i++) {
			Host.Wait(0.04f);
		}
		Host.Click("PauseButton");
		Host.Click("MenuPauseButton");
		Host.Wait(1);
		Assert.NotNull(Get<SpriteRenderer>("Crater").sprite);
	}

	[Fact]
	public void GrandmaScreamsNowAndThenAndCalmsDown() {
		Open();
		Animator grandma = Get<Animator>("Grandma");
		// Polls for up to 30 seconds for a scream, which returns to GrandmaIdle within 1.1
		// seconds.
		for (int i = 0; i < 750 && grandma.state != "Scream"; i++) {
			Host.Wait(0.04f);
		}
		Assert.Equal("Scream", grandma.state);
		Host.Wait(1.1f);
		Assert.Equal("GrandmaIdle", grandma.state);
	}

	[Fact]
	public void RabbitSpritesSortByHeightAndStartUnhurt() {
		GameController game = Play();
		game.isPaused = true;
		RabbitController rabbit = Place(new Vector3(4, 1.23f, 0), 3);
		SpriteRenderer body = rabbit.transform.GetChild(0).GetComponent<SpriteRenderer>();
		// A rabbit placed at height 1.23 gets sorting order 881 and the unhurt body sprite.
		Assert.Equal(-120 + 1001, body.sortingOrder);
		Assert.Equal("RabbitBody_0", body.sprite.name);
	}

	[Fact]
	public void EndTextsFitTheirBoxesAndTheResultZoomsIn() {
		GameController game = Play();
		game.KillAllCitizen();
		Host.Wait(1);
		Text title = Get<Text>("Title");
		// The title's font size shrinks with its length and is capped at 100; a 20-character title
		// gets 800 / 20 * 1.8 = 72.
		Assert.Equal((int)Math.Min(800f / title.text.Length * 1.8f, 100), title.fontSize);
		Host.Click("Close1");
		Assert.InRange(Get<Text>("ResultText").fontSize, 110, 120);
		Host.Click("Share");
		Assert.Equal(120, Get<Text>("ShareTime").fontSize);
	}
}
