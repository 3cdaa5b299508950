/*
 * Exercises a round from start to end: pooled rabbit waves, kill score and its conversion to
 * coins, goals from the aim table, losing, the one-time second chance and the lose screen. Some
 * tests drive the game with clicks and waited time. Others call GameController, spawner and screen
 * methods directly to reach exact counts without timing. A loss can be resumed once through the
 * second chance; a second loss offers only the close button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Rabbit waves, score and coins, goals, the round's end, the second chance and the lose screen.</summary>
public class RoundTests : GameTest {
	/// <summary>Plays on without shooting until the village falls and the end dialog shows.</summary>
	static void LoseRound() {
		// Waits in one-second steps for up to two minutes, stopping as soon as the dialog shows.
		for (int i = 0; i < 120 && !Shown("EndDialog"); i++) {
			Host.Wait(1);
		}
		Assert.True(Shown("EndDialog"));
	}

	[Fact]
	public void RabbitsRunInLanesFromAPoolAndEachOnePastTheVillageCostsALife() {
		Play();
		// The spawner has 50 rabbit children both before and after rabbits have run, so the same
		// objects are reused.
		Assert.Equal(50, Obj("Spawner").transform.childCount);
		Host.Wait(5);
		List<RabbitController> rabbits = Rabbits();
		Assert.True(rabbits.Count >= 3);
		foreach (RabbitController r in rabbits) {
			// Each rabbit takes a lane height tY between -1.4 and 1.5 and keeps to it while
			// between x -5 and 3.
			Assert.InRange(r.tY, -1.4f, 1.5f);
		}
		Host.Wait(10);
		foreach (RabbitController r in Rabbits()) {
			if (r.transform.position.x < 3 && r.transform.position.x >= -5) {
				Assert.Equal(r.tY, r.transform.position.y);
			}
		}
		Host.Wait(10);
		// After 25 seconds without shooting some rabbits have got through, so lives have fallen
		// from 11 but stay above zero.
		Assert.InRange(int.Parse(Text("lifeText")), 1, 10);
		Assert.Equal(50, Obj("Spawner").transform.childCount);
	}

	[Fact]
	public void RabbitsGetFasterAsKillsPassTheLevelBounds() {
		GameController game = Play();
		for (int i = 0; i < 50; i++) {
			// Each AddScore(false) counts one kill. After 50 kills the speed is 0.017 with an
			// interval of 1.105; the 51st kill raises them to 0.019 and 0.94. The next step comes
			// only at the 111th kill, giving 0.021.
			game.spawner.AddScore(false);
		}
		Assert.Equal(0.017f, game.spawner.rabbitSpeed);
		Assert.Equal(1.105f, game.spawner.maxInterval);
		game.spawner.AddScore(false);
		Assert.Equal(0.019f, game.spawner.rabbitSpeed);
		Assert.Equal(0.94f, game.spawner.maxInterval);
		for (int i = 51; i < 110; i++) {
			game.spawner.AddScore(false);
		}
		Assert.Equal(0.019f, game.spawner.rabbitSpeed);
		game.spawner.AddScore(false);
		Assert.Equal(0.021f, game.spawner.rabbitSpeed);
	}

	[Fact]
	public void KillsScoreAndTurnIntoCoinsWhenTheRoundStops() {
		GameController game = Play();
		Overpower();
		// The score shows during the round, but coins stay at 0 until the round is stopped through
		// the menu, which pays the whole score as coins and stores it under skins.
		Fight(8);
		int score = int.Parse(Text("deathText"));
		Assert.InRange(score, 3, 49);
		Assert.Equal(0, game.playerInfo.getSkins());
		Host.Click("PauseButton");
		Host.Click("MenuPauseButton");
		Assert.Equal(score, game.playerInfo.getSkins());
		Assert.Equal(score, PlayerPrefs.GetInt("skins"));
	}

	[Fact]
	public void TheFiftiethKillReachesTheGoalPaysItsBonusAndSetsTheNext() {
		// A flag of 1 marks killInBattle_1 as already earned, so the only popup at the fiftieth
		// kill is the goal's.
		PlayerPrefs.SetInt("killInBattle_1", 1);
		GameController game = Play();
		for (int i = 0; i < 49; i++) {
			game.spawner.AddScore(false);
		}
		Assert.Equal("49", Text("deathText"));
		Assert.False(Shown("AchieveGot"));
		game.spawner.AddScore(false);
		// The 50th kill meets the goal of 50: the counter shows 50 kills plus the 100 bonus, 150,
		// and next_aim moves on to 100.
		Assert.Equal("150", Text("deathText"));
		Assert.Equal(100, PlayerPrefs.GetInt("next_aim"));
		Assert.Equal("+100 coins!", Text("AchieveGotText"));
		Assert.Equal("star", Get<UnityEngine.UI.Image>("AchieveGotLogo").sprite.name);
		Host.Click("PauseButton");
		Host.Click("MenuPauseButton");
		Host.Click("PlayButton");
		Assert.Equal("Destroy 100 rabbits and get +200 coins!", Text("AimText"));
	}

	[Fact]
	public void GoalsAndPricesFollowTheTable() {
		HintsSeen();
		GameController game = Open();
		Host.Click("PlayButton");
		Assert.Equal("Destroy 50 rabbits and get +100 coins!", Text("AimText"));
		// setCurAim returns the goal for a kill count as (target, reward). 20 kills get the 50
		// goal worth 100 coins, and 100 kills get the 150 goal worth 300, which is also stored as
		// next_aim.
		Assert.Equal(new Vector2(50, 100), game.aimControl.setCurAim(20));
		Assert.Equal(new Vector2(150, 300), game.aimControl.setCurAim(100));
		Assert.Equal(150, PlayerPrefs.GetInt("next_aim"));
		Host.Click("AimWindowClose");

		// A next_aim beyond the table means no goal, so the round starts at once, with no window
		// and no pause.
		PlayerPrefs.SetInt("next_aim", 100000);
		Host.Click("PauseButton");
		Host.Click("MenuPauseButton");
		Host.Click("PlayButton");
		Assert.False(Shown("AimWindow"));
		Assert.False(game.isPaused);
	}

	[Fact]
	public void LosingFadesToTheEndDialogThatOffersASecondChanceOnce() {
		GameController game = Play();
		LoseRound();
		Assert.False(game.isStarted);
		// The fader ends fully opaque and the field is cleared.
		Assert.Equal(1, Get<UnityEngine.UI.Image>("Fader").color.a);
		Assert.Empty(Rabbits());
		// The first loss offers a video for a second chance with 4 survivors. WatchAd then
		// SecondChanceOk restarts the round with 4 lives, and the clock runs on from where it
		// stopped.
		Assert.Equal("There are 4 survivors\nDo you want to watch video to continue battle?", Text("WatchText"));
		Assert.StartsWith("You've destroyed ", Text("Count"));
		Assert.True(Shown("WatchAd") && Shown("Close1"));
		Assert.False(Shown("Close2"));

		string time = Text("timeText");
		Host.Click("WatchAd");
		Host.Click("SecondChanceOk");
		Assert.True(game.isStarted);
		Assert.Equal("4", Text("lifeText"));
		Assert.False(Shown("Fader"));
		Host.Wait(1);
		// Prefixing "0:" turns the m:ss clock into h:m:s so TimeSpan.Parse can read it; 1:01
		// becomes 61 seconds.
		Assert.True(TimeSpan.Parse("0:" + Text("timeText")) > TimeSpan.Parse("0:" + time));

		LoseRound();
		// The second chance is used up, so the next loss offers only Close2 and the next goal.
		Assert.False(Shown("WatchAd"));
		Assert.True(Shown("Close2"));
		Assert.Equal("Destroy 50 rabbits in next game and get +100 coins", Text("WatchText"));
	}

	[Fact]
	public void TheLastLivesEndTheRoundAndASecondChanceGivesItsOwnLivesAndTheBossBack() {
		// Play(3) starts with three lives. Killing two leaves one, and killing the last ends the
		// round while the counter still shows 1.
		GameController game = Play(3);
		game.playerInfo.setSecondChance(2);
		game.spawner.MakeBoss(180);
		game.KillCitizen(2);
		Assert.True(game.isStarted);
		Assert.Equal("1", Text("lifeText"));
		game.KillCitizen(1);
		Assert.False(game.isStarted);
		Assert.Equal("1", Text("lifeText"));
		Host.Wait(1);
		// The boss is hidden by the loss and comes back with the second chance, which restores the
		// 2 lives set by setSecondChance rather than 4.
		Assert.False(Obj("Boss2").activeSelf);
		game.SecondChanceGo();
		Assert.Equal("2", Text("lifeText"));
		Assert.True(Obj("Boss2").activeSelf);
		game.KillAllCitizen();
		Assert.False(game.isStarted);
		Host.Wait(1);
		Assert.True(Shown("Close2"));
	}

	[Fact]
	public void WithoutAVideoTheRetryWindowShowsAndCancelGoesToTheLoseScreen() {
		GameController game = Play();
		UnityAds ads = Get<UnityAds>("Main Camera");
		// With the game id cleared and ads re-initialised, WatchAd opens the retry window instead
		// of a video.
		ads.GameId = "";
		ads.reInit();
		LoseRound();
		Host.Click("WatchAd");
		Assert.True(Shown("SecondChanceRepeatWindow"));
		ads.GameId = "video-placeholder";
		// After the id is set again, two retries bring up the second-chance window, and cancelling
		// it leads to the lose screen.
		Host.Click("SecondChanceRepeat");
		Host.Click("SecondChanceRepeat");
		Assert.True(Shown("SecondChanceWindow"));
		Host.Click("SecondChanceCancel");
		Assert.False(Shown("SecondChanceWindow"));
		Assert.True(Shown("LoosePlayButton"));
		Assert.False(game.isStarted);
	}

	[Fact]
	public void TheLoseScreenShowsTimeRecordAndTheSessionsAchievements() {
		GameController game = Play(100000);
		Host.Wait(61);
		game.KillAllCitizen();
		Host.Wait(1);
		// Copies the session's achievements before the lose screen; index 1 is used below, so at
		// least two are expected.
		List<AchievesScreenController.AchieveInfo> got = new List<AchievesScreenController.AchieveInfo>(Get<AchieveGotController>("AchieveGot").gotAtSession);
		Assert.Contains(got, a => a.name == "timeInBattle_1");
		// Closing the end dialog logs an interstitial ad before the lose screen shows.
		Assert.Contains("Interstitial ad", Logged(() => Host.Click("Close1")));
		// A first time of 61 seconds is a new record, so the separate record line stays hidden.
		Assert.Equal("1:01", Text("ResultTime"));
		Assert.Equal("New record!", Text("ResultText"));
		Assert.False(Shown("RecordText"));
		Assert.Equal("Unlocked achievements:", Text("AchievesTitle"));
		Host.Click("openedAchieve_1");
		Assert.Equal(got[1].sdesc, Text("AchieveDescription"));
		// The achievements panel holds one child per session achievement.
		Assert.Equal(got.Count, Obj("AchPanel").transform.childCount);

		Host.Click("LoosePlayButton");
		Assert.True(game.isStarted);
		Host.Click("AimWindowClose");
		Host.Wait(5);
		game.KillAllCitizen();
		Host.Wait(1);
		Host.Click("Close1");
		// Five seconds doesn't beat 61, so the screen shows the kept record and no achievements
		// title.
		Assert.Equal("You survived:", Text("ResultText"));
		Assert.True(Shown("RecordText"));
		Assert.Equal("record 1:01", Text("RecordText"));
		Assert.False(Shown("AchievesTitle"));
		Assert.Equal(61, PlayerPrefs.GetInt("timeRecord"));
		Host.Click("LooseMenuButton");
		Assert.True(Shown("PlayButton"));
		Host.Click("UpgradeButton");
		Host.Click("UpgradeBack");
		Assert.True(Shown("PlayButton"));
	}

	[Fact]
	public void OnlyAStrictlyLongerTimeIsARecord() {
		Open();
		LooseScreenController screen = Get<LooseScreenController>("LooseScreen");
		// An equal time and record, 90 and 90, don't count as a new record.
		screen.setResult(90, 90, new List<AchievesScreenController.AchieveInfo>());
		Assert.Equal("You survived:", Text("ResultText"));
	}

	[Fact]
	public void ShareWritesTheSharePicture() {
		GameController game = Play();
		game.KillAllCitizen();
		Host.Wait(1);
		Host.Click("Close1");
		// Deleting the file first ensures the one read below was written by Share.
		File.Delete("share.png");
		Host.Click("Share");
		byte[] png = File.ReadAllBytes("share.png");
		// A PNG stores width and height big-endian at bytes 16 to 19 and 20 to 23; the low two
		// bytes of each must give 900.
		Assert.Equal(900, png[19] + 256 * png[18]);
		Assert.Equal(900, png[23] + 256 * png[22]);
		// The share image is hidden again after writing, and its text is set at size 80.
		Assert.False(Obj("ShareImage").activeSelf);
		Assert.Equal(80, Get<UnityEngine.UI.Text>("ShareText").fontSize);
	}
}
