/*
 * Drives the whole game through the test host to check launching and the menu. Each test opens or
 * plays the scene, clicks named objects, advances time with Host.Wait and asserts on shown
 * objects, texts and PlayerPrefs. State kept between launches lives in PlayerPrefs, so Relaunch is
 * how persistence is checked. Tests that must not stop on a first-round hint call HintsSeen first.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Launching, the menu, pause, settings, hints, language and the tuning panel.</summary>
public class LaunchTests : GameTest {
	[Fact]
	public void FirstLaunchPlaysTheIntroThenLaterLaunchesOpenTheMenu() {
		GameController game = Open();
		Assert.False(Shown("PlayButton"));
		// Host.Click returns a message rather than throwing, so this checks that GoGame cannot be
		// clicked while the intro runs; after four seconds it can.
		Assert.Equal("GoGame is not visible", Host.Click("GoGame"));
		Host.Wait(4);
		Assert.Equal("clicked GoGame", Host.Click("GoGame"));
		Assert.True(game.isStarted);
		Assert.False(Obj("Intro").activeSelf);
		// A new round starts with 11 lives.
		Assert.Equal("11", Text("lifeText"));

		Host.Wait(2);
		// One shot into the field finishes the first round's tap hint before the relaunch.
		Shoot(new Vector3(2, 0, 0));
		game = Relaunch();
		Assert.True(Shown("PlayButton"));
		Assert.False(Obj("Intro").activeSelf);
		Assert.False(game.isStarted);
	}

	[Fact]
	public void MenuPlayStartsARoundBehindTheGoalWindow() {
		HintsSeen();
		GameController game = Open();
		Host.Click("PlayButton");
		Assert.True(game.isStarted);
		Assert.Equal("11", Text("lifeText"));
		Assert.Equal("Destroy 50 rabbits and get +100 coins!", Text("AimText"));
		Host.Wait(2);
		// While the goal window is open no rabbits appear and the clock stands still; two seconds
		// after closing it the clock reads 0:02.
		Assert.Empty(Rabbits());
		Host.Click("AimWindowClose");
		Host.Wait(2);
		Assert.Equal("0:02", Text("timeText"));
		Assert.NotEmpty(Rabbits());
	}

	[Fact]
	public void PauseStopsTheClockUntilContinueAndMenuEndsTheRound() {
		GameController game = Play();
		Host.Wait(3);
		Host.Click("PauseButton");
		Assert.True(Shown("PauseContinueButton"));
		Assert.False(Shown("PauseButton"));
		string time = Text("timeText");
		// Snapshots the clock and the first rabbit's position; five paused seconds must change
		// neither.
		Vector3 rabbit = Rabbits()[0].transform.position;
		Host.Wait(5);
		Assert.Equal(time, Text("timeText"));
		Assert.Equal(rabbit, Rabbits()[0].transform.position);
		Host.Click("PauseContinueButton");
		Host.Wait(2);
		Assert.NotEqual(time, Text("timeText"));

		Host.Click("PauseButton");
		Host.Click("MenuPauseButton");
		Assert.False(game.isStarted);
		// Leaving through the menu must leave Time.timeScale at 1.
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("PlayButton"));
		Assert.Empty(Rabbits());
	}

	[Fact]
	public void SoundAndMusicTogglesAreKeptAcrossLaunches() {
		HintsSeen();
		Open();
		Assert.False(Shown("SoundOff"));
		// Clicking an On icon switches that channel off. The relaunch must restore both settings
		// and mute the matching audio sources, and turning sound back on leaves music muted.
		Host.Click("SoundOn");
		Host.Click("MusicOn");
		Relaunch();
		Assert.True(Shown("SoundOff"));
		Assert.False(Shown("SoundOn"));
		Assert.True(Shown("MusicOff"));
		Assert.True(Get<AudioSource>("ButtonSound").mute);
		Assert.True(Get<AudioSource>("Music").mute);
		Host.Click("SoundOff");
		Assert.False(Get<AudioSource>("ButtonSound").mute);
		Assert.True(Get<AudioSource>("Music").mute);
	}

	[Fact]
	public void FirstRoundHintsPauseOnceAndTheFirstFieldShotEndsTheTapHint() {
		GameController game = Open();
		Host.Wait(4);
		Host.Click("GoGame");
		// Polls in 0.04 s steps for up to 250 steps, about ten seconds, until the first hint
		// shows.
		for (int i = 0; i < 250 && !Shown("Hint"); i++) {
			Host.Wait(0.04f);
		}
		Assert.Equal("Mad rabbits want to eat villagers!", Text("HintText2"));
		Assert.True(game.isPaused);
		// A click right after the hint opens is ignored; after two seconds a click closes it and
		// unpauses the game.
		Host.Click("Hint");
		Assert.True(Shown("Hint"));
		Host.Wait(2);
		Host.Click("Hint");
		Assert.False(game.isPaused);

		Host.Wait(2);
		// The tap hint holds the clock until a shot lands in the field; that shot then clears
		// needHint and records isShowedHintRabbit.
		Assert.True(Shown("HintScreen"));
		string time = Text("timeText");
		Host.Wait(2);
		Assert.Equal(time, Text("timeText"));
		Shoot(new Vector3(0, 0, 0));
		Assert.False(Shown("HintScreen"));
		Host.Wait(1);
		Assert.NotEqual(time, Text("timeText"));
		Assert.Equal(0, PlayerPrefs.GetInt("needHint"));
		Assert.Equal(1, PlayerPrefs.GetInt("isShowedHintRabbit"));
	}

	[Fact]
	public void UpgradeTutorialLeadsFromTheLoseScreenToTheShop() {
		HintsSeen();
		// Setting isShowedHintUpgrade to 0 re-arms only the upgrade tutorial, and 300 coins make
		// an upgrade affordable.
		PlayerPrefs.SetInt("isShowedHintUpgrade", 0);
		PlayerPrefs.SetInt("skins", 300);
		GameController game = Open();
		Host.Click("PlayButton");
		Host.Click("AimWindowClose");
		game.KillAllCitizen();
		Host.Wait(1);
		Host.Click("Close1");
		Assert.Equal("You can upgrade your gun!", Text("HintText1"));
		// The hint doesn't block raycasts, so the lose screen's buttons stay clickable under it.
		Assert.False(Get<CanvasGroup>("Hint").blocksRaycasts);
		Host.Click("LooseMenuButton");
		Assert.Equal("Go to Upgrades", Text("HintText2"));
		Host.Click("UpgradeButton");
		Assert.Equal("Click on icon\nto upgrade\ngrandfather\nparameters", Text("HintText1"));
		Host.Click("UpgradeBuy_2");
		Assert.False(Shown("Hint"));
		// Buying an upgrade ends the tutorial: the hint hides and hintNew waits for nothing.
		Assert.Equal(0, game.hintNew.waitFor);
	}

	[Fact]
	public void TextsAndImagesFollowTheSystemLanguage() {
		HintsSeen();
		Open();
		Assert.Equal("Upgrades", Text("updatesLabel"));
		Assert.Equal("logo_en", Get<Image>("Logo").sprite.name);
		// The new UI culture is applied by the relaunch, after which texts and the logo sprite are
		// Russian.
		CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
		Relaunch();
		Assert.Equal("Улучшения", Text("updatesLabel"));
		Assert.Equal("logo_ru", Get<Image>("Logo").sprite.name);
		Assert.Equal("Достижения", Localizator.s("achievments"));
		// An unknown key comes back unchanged.
		Assert.Equal("no_such_key", Localizator.s("no_such_key"));
	}

	[Fact]
	public void TuningPanelSetsGrandpaAndTheRabbits() {
		GameController game = Play();
		Assert.Equal("1", Get<InputField>("slider_damage").text);
		// Host.Type enters values into tuning fields: damage goes to grandpa and is stored in
		// PlayerPrefs, and rhealth sets the spawner's rabbit health.
		Host.Type("slider_damage", "5");
		Host.Type("slider_rhealth", "7");
		Assert.Equal(5, game.playerInfo.getDamage());
		Assert.Equal(5, PlayerPrefs.GetFloat("damage"));
		Assert.Equal(7, game.spawner.rabbitHealth);
	}
}
