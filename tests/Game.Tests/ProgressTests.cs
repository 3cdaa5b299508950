/*
 * Checks achievements and the upgrade shop through the same host-driven scene. Progress is read
 * back from PlayerPrefs keys such as skins, upgrade levels and achievement flags. Tests preset
 * these keys before Open to start from a given state, and Relaunch must restore them. Purchases go
 * either through the shop buttons and a confirm dialog or straight through
 * UpgradeScreenController.Upgrade.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Achievements and the upgrade shop.</summary>
public class ProgressTests : GameTest {
	[Fact]
	public void AnAchievementUnlocksOncePopsUpAndShowsOnItsScreen() {
		PlayerPrefs.SetInt("diedCitizens", -1000);
		// With 100000 lives the village lasts the 61 seconds needed for the one-minute survival
		// achievement.
		GameController game = Play(100000);
		Host.Wait(61);
		Assert.Equal("Defender of the village!", Text("AchieveGotText"));
		Assert.Equal("achieve_14", Get<Image>("AchieveGotLogo").sprite.name);
		// An unlocked achievement is stored as 1 under its key.
		Assert.Equal(1, PlayerPrefs.GetInt("timeInBattle_1"));
		// Granting the same achievement again must not add a second session entry.
		game.GotAchieve("timeInBattle_1");
		Assert.Single(Get<AchieveGotController>("AchieveGot").gotAtSession);
		// The popup hides on its own within 3.5 seconds.
		Host.Wait(3.5f);
		Assert.False(Shown("AchieveGot"));

		Host.Click("PauseButton");
		Host.Click("MenuPauseButton");
		Assert.True(Shown("aButton"));
		Host.Click("AcievesButton");
		// The achievements screen holds five children besides its 42 achievement buttons.
		Assert.Equal(42, Obj("AchievesScreen").transform.childCount - 5);
		Assert.Equal("Defender of the village!", Text("AchieveTitle"));
		Assert.Equal("Survive 1 minute per game", Text("AchieveText"));
		// Buttons are named by grid position. An unlocked one keeps a white normal colour with a
		// green image. A locked one is dimmed to dark grey but still opens its details when
		// clicked.
		Assert.Equal(Color.white, Get<Button>("achieve_btn_2_0").colors.normalColor);
		Assert.Equal(Color.green, Get<Image>("achieve_btn_2_0").color);
		Assert.Equal(new Color(0.25f, 0.25f, 0.25f), Get<Button>("achieve_btn_0_0").colors.normalColor);
		Host.Click("achieve_btn_0_0");
		Assert.Equal("Mad herd!", Text("AchieveTitle"));
		Host.Click("AchievesBack");
		Assert.False(Shown("aButton"));
	}

	[Fact]
	public void TheShopSellsAnUpgradeThatIsKeptAcrossLaunches() {
		HintsSeen();
		PlayerPrefs.SetInt("skins", 100);
		GameController game = Open();
		Host.Click("UpgradeButton");
		Assert.Equal("100", Text("Coins"));
		Host.Click("UpgradeBuy_2");
		// Cancelling must leave the coins untouched. Confirming spends the 100 coins, raises the
		// next price to 200, and gives damage 2 and square 2.25.
		Assert.Equal("Upgrade for 100 coins:\n\nDamage & Speed", Text("ConfirmText"));
		Host.Click("CloseConfirm");
		Assert.Equal("100", Text("Coins"));
		Host.Click("UpgradeBuy_2");
		Host.Click("Confirm");
		Assert.False(Shown("ConfirmDialog"));
		Assert.Equal("0", Text("Coins"));
		Assert.Equal("200", Text("Price_2"));
		Assert.Equal(2, game.playerInfo.getDamage());
		Assert.Equal(2.25f, game.playerInfo.getSquare());

		// After the relaunch, coins, price and square come back from storage.
		game = Relaunch();
		Host.Click("UpgradeButton");
		Assert.Equal("0", Text("Coins"));
		Assert.Equal("200", Text("Price_2"));
		Assert.Equal(2.25f, game.playerInfo.getSquare());
		Host.Click("UpgradePlay");
		Assert.True(game.isStarted);
		Assert.True(Shown("AimWindow"));
	}

	[Fact]
	public void UpgradesPayOnlyWhenAffordableAndNotMaxedAndSavedLevelsComeBackFree() {
		HintsSeen();
		PlayerPrefs.SetInt("skins", 150);
		// upgrade_citizens at 11 puts upgrade 1 at its top level, and a stored lifes of 3 reads
		// back as 30 lives.
		PlayerPrefs.SetInt("upgrade_citizens", 11);
		PlayerPrefs.SetFloat("lifes", 3);
		GameController game = Open();
		Assert.Equal(30, game.playerInfo.getLifes());
		UpgradeScreenController shop = Get<UpgradeScreenController>("UpgradeScreen");
		// The first purchase leaves 150 - 100 = 50 coins. The second would cost 200, which 50
		// can't cover, so nothing changes. Upgrade 1 is maxed, so lives stay at 30.
		shop.Upgrade(2);
		Assert.Equal(50, game.playerInfo.getSkins());
		Assert.Equal(2.25f, game.playerInfo.getSquare());
		shop.Upgrade(2);
		Assert.Equal(50, game.playerInfo.getSkins());
		Assert.Equal(2.25f, game.playerInfo.getSquare());
		shop.Upgrade(1);
		Assert.Equal(30, game.playerInfo.getLifes());

		Host.Click("UpgradeButton");
		// An unaffordable upgrade shows a gray, non-interactable button. A maxed one is also
		// non-interactable but stays white and shows its Max mark.
		Assert.Equal("UpgradeBuy_2 is not interactable", Host.Click("UpgradeBuy_2"));
		Assert.Equal(Color.gray, Get<Image>("UpgradeBuy_2").color);
		Assert.False(Get<Button>("UpgradeBuy_1").interactable);
		Assert.Equal(Color.white, Get<Image>("UpgradeBuy_1").color);
		Assert.True(Shown("Max_1"));
		Assert.False(Shown("Max_2"));

		// Overwriting the stored square with 1 doesn't survive the relaunch: 2.25 comes back from
		// the saved level, with no coins taken.
		PlayerPrefs.SetFloat("square", 1);
		game = Relaunch();
		Assert.Equal(50, game.playerInfo.getSkins());
		Assert.Equal(2.25f, game.playerInfo.getSquare());
	}

	[Fact]
	public void NewlyAffordableUpgradesBadgeTheMenuAndDetourTheNextRound() {
		HintsSeen();
		PlayerPrefs.SetInt("skins", 50);
		GameController game = Open();
		Assert.False(Shown("uButton"));
		Host.Click("PlayButton");
		Host.Click("AimWindowClose");
		// Overpower and a 0.2 rabbit interval let twenty seconds of fighting earn the coins that
		// lift 50 to at least the price of 100, so the menu shows the uButton badge.
		Overpower();
		Host.Type("slider_rinterval", "0.2");
		Fight(20);
		Host.Click("PauseButton");
		Host.Click("MenuPauseButton");
		Assert.True(game.playerInfo.getSkins() >= 100);
		Assert.True(Shown("uButton"));

		Host.Click("PlayButton");
		Host.Click("AimWindowClose");
		game.KillAllCitizen();
		Host.Wait(1);
		Host.Click("Close1");
		// With a newly affordable upgrade, playing again from the lose screen opens the shop
		// instead of a round; leaving the shop shows neither the shop nor the menu's play button.
		Host.Click("LoosePlayButton");
		Assert.False(game.isStarted);
		Assert.True(Shown("UpgradeBuy_2"));
		Host.Click("UpgradeBack");
		Assert.False(Shown("UpgradeBuy_2"));
		Assert.False(Shown("PlayButton"));
	}
}
