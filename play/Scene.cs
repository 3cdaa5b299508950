/*
 * Builds the whole scene graph in code in one pass. The camera object carries GameController and
 * the other global components, each UI screen is its own root canvas, and the world holds the
 * spawner, the gun, Emmy, five inactive bosses and the weather objects. Build fills every public
 * field the scripts read, so links such as hint.upgr2 or boss3.daughter point at objects made
 * earlier in the same call. Order matters wherever a later step reads an earlier result: sounds
 * must exist before any Sound call, and a boss's children must exist before GetChild. Small
 * helpers make plain objects (Go), sized UI rects (Ui) and the widgets built on them, and many
 * widgets are hidden at build time to serve as templates or dialogs.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using GAF.Core;
using GAF.Assets;

/// <summary>
/// Builds the game's scene in code, as the engine would load it: every field that the scripts read is
/// wired to a real object, sprites are blank placeholders and ad ids are placeholders.
/// </summary>
public static class Scene {
	/// <summary>
	/// Parent of every AudioSource that Sound creates. It stays null until Build assigns it, and
	/// while it is null Go would put those sounds at the scene root.
	/// </summary>
	static GameObject sounds;

	/// <summary>Creates every object of the scene; the first Engine.Frame then wakes them.</summary>
	public static void Build() {
		GameObject cameraGO = Go("Main Camera", null, 0, 0);
		// Go puts every world object at z 0, so the camera sits 10 units in front of that plane.
		cameraGO.transform.position = new Vector3(0, 0, -10);
		cameraGO.AddComponent<Camera>();
		// GameController and the services below share the camera object. The game's many fields
		// are filled further down, as each object they point at is built.
		GameController game = cameraGO.AddComponent<GameController>();
		PlayerInfo playerInfo = cameraGO.AddComponent<PlayerInfo>();
		AdmobAdvertisments admob = cameraGO.AddComponent<AdmobAdvertisments>();
		admob.bannerId = "banner-placeholder";
		admob.interId = "interstitial-placeholder";
		cameraGO.AddComponent<UnityAds>().GameId = "video-placeholder";
		cameraGO.AddComponent<GoogleAnalyticsV3>();
		// Twirl starts disabled; the boss tests expect it on only while the mushroom boss lives.
		cameraGO.AddComponent<Twirl>().enabled = false;
		cameraGO.AddComponent<Shaker>();
		cameraGO.AddComponent<Sharer>();

		// Assigned before the first Sound call, so every AudioSource made from here on becomes a
		// child of Sounds.
		sounds = Go("Sounds", null, 0, 0);
		game.sounds = sounds;
		game.musicTheme = Go("Music", null, 0, 0).AddComponent<AudioSource>();
		game.treeFireSound = Sound("TreeFireSound");
		game.snd_loose = Sound("LooseSound");
		game.snd_start = Sound("StartSound");
		game.snd_button = Sound("ButtonSound");
		game.snd_scream = new AudioSource[] { Sound("CitizenScream1"), Sound("CitizenScream2") };
		// The rabbit clips stay in locals until the rabbit template exists and receives them.
		AudioSource[] rabbitDie = { Sound("RabbitDie1"), Sound("RabbitDie2") };
		AudioSource[] rabbitScream = { Sound("RabbitScream1"), Sound("RabbitScream2") };

		// One Shots container is shared by the gun and Emmy.
		GameObject shots = Go("Shots", null, 0, 0);
		game.shotsGO = shots;

		// Screens
		GameObject menu = Panel("MenuScreen", true);
		game.MenuScreen = menu;
		// Each listener is the GameController method itself, bound to this game instance when
		// Build runs.
		Btn("PlayButton", menu, game.PlayButton);
		GameObject upgradeButton = Btn("UpgradeButton", menu, game.UpgradeButton).gameObject;
		Anchor(upgradeButton, 0.1f, 0.3f);
		// The badges are children of their buttons, so hiding a button also hides its badge.
		game.uButton = Ui("uButton", upgradeButton, 40, 40);
		game.uButton.AddComponent<Image>().sprite = Blank("badge");
		Label("updatesLabel", upgradeButton).gameObject.AddComponent<LocalizeText>().text = "updates";
		GameObject achievesButton = Btn("AcievesButton", menu, game.AcievesButton).gameObject;
		game.aButton = Ui("aButton", achievesButton, 40, 40);
		game.aButton.AddComponent<Image>().sprite = Blank("badge");
		Label("achievmentsLabel", achievesButton).gameObject.AddComponent<LocalizeText>().text = "achievments";
		Btn("RatingButton", menu, game.RatingButton);
		Btn("SettingsButton", menu, game.SettingsButton);
		// The on and off buttons of a pair both call the same toggle, and each field holds a
		// one-element array.
		game.sound_on = new GameObject[] { Btn("SoundOn", menu, game.ClickSound).gameObject };
		game.sound_off = new GameObject[] { Btn("SoundOff", menu, game.ClickSound).gameObject };
		game.music_on = new GameObject[] { Btn("MusicOn", menu, game.ClickMusic).gameObject };
		game.music_off = new GameObject[] { Btn("MusicOff", menu, game.ClickMusic).gameObject };
		LocalizeImage logo = Ui("Logo", menu, 600, 300).AddComponent<LocalizeImage>();
		logo.gameObject.AddComponent<Image>();
		logo.engSprite = Blank("logo_en");
		logo.ruSprite = Blank("logo_ru");

		GameObject upgrade = Panel("UpgradeScreen", false);
		game.UpgradeScreen = upgrade;
		UpgradeScreenController upgrades = upgrade.AddComponent<UpgradeScreenController>();
		// The coin count is the Coins label, held in the controller's skins field.
		upgrades.skins = Label("Coins", upgrade);
		upgrades.logos = new Sprite[] { Blank("upgrade_citizens"), Blank("upgrade_grandpa"), Blank("upgrade_emmy") };
		GameObject upgrade2 = null;
		// Three purchase holders, anchored at x 0.25, 0.5 and 0.75 across the middle of the
		// screen.
		for (int i = 1; i <= 3; i++) {
			// A fresh copy is made on each pass because the lambda below would otherwise capture
			// the shared loop variable. Every button would then confirm 4, the value i has after
			// the loop.
			int index = i;
			GameObject holder = Ui("UpgradeButton_" + i, upgrade, 400, 300);
			Anchor(holder, 0.25f * i, 0.5f);
			GameObject buy = Btn("UpgradeBuy_" + i, holder, () => upgrades.ConfirmUpdate(index)).gameObject;
			Label("Price_" + i, buy);
			// Each upgrade gets two bars: a full-width Track, plus a Next and a Current that both
			// start 0 wide.
			for (int row = 1; row <= 2; row++) {
				GameObject bar = Ui("Bar_" + i + "_" + row, buy, 300, 20);
				Ui("Track", bar, 300, 20);
				Ui("Next", bar, 0, 20);
				Ui("Current", bar, 0, 20);
			}
			Ui("Max_" + i, holder, 100, 40).AddComponent<Image>();
			// The middle holder is kept for the hint to point at.
			if (i == 2) {
				upgrade2 = holder;
			}
		}
		// One hidden confirm dialog serves all three buy buttons; its Confirm and CloseConfirm go
		// to the upgrade controller.
		GameObject confirm = Ui("ConfirmDialog", upgrade, 800, 500);
		confirm.SetActive(false);
		upgrades.confirmDialog = confirm;
		Ui("ConfirmBack", confirm, 800, 500).AddComponent<Image>();
		Ui("ConfirmLogo", confirm, 200, 200).AddComponent<Image>();
		Label("ConfirmText", confirm);
		Btn("Confirm", confirm, upgrades.Confirm);
		Btn("CloseConfirm", confirm, upgrades.CloseConfirm);
		// One click runs UpgradePlayButton and then RealPlayButton, in that order.
		Btn("UpgradePlay", upgrade, () => { game.UpgradePlayButton(); game.RealPlayButton(); });
		Btn("UpgradeBack", upgrade, game.MenuButtonUpgrade);

		GameObject pause = Panel("PauseScreen", false);
		game.PauseScreen = pause;
		Btn("PauseContinueButton", pause, game.PauseContinueButton);
		Btn("MenuPauseButton", pause, game.MenuPauseButton);

		GameObject achieves = Panel("AchievesScreen", false, 1920, 1080);
		game.AchievesScreen = achieves;
		AchievesScreenController achievesScreen = achieves.AddComponent<AchievesScreenController>();
		// Btn adds no listener for a null action, and the cell is hidden before being handed over
		// as button_template.
		GameObject cell = Btn("AchieveButton", achieves, null).gameObject;
		Label("AchieveName", cell);
		cell.SetActive(false);
		achievesScreen.button_template = cell;
		achievesScreen.achieveImg = Ui("AchieveImage", achieves, 200, 200).AddComponent<Image>();
		achievesScreen.achieveTitle = Label("AchieveTitle", achieves);
		achievesScreen.achieveText = Label("AchieveText", achieves);
		// 42 blank icons, achieve_0 to achieve_41, indexed from 0.
		achievesScreen.imgs = new Sprite[42];
		for (int i = 0; i < 42; i++) {
			achievesScreen.imgs[i] = Blank("achieve_" + i);
		}
		Btn("AchievesBack", achieves, game.MenuButton);

		GameObject loose = Panel("LooseScreen", false, 1920, 1080);
		game.LooseScreen = loose;
		LooseScreenController looseScreen = loose.AddComponent<LooseScreenController>();
		// Label takes height before width, so this label is 600 wide and 120 high.
		looseScreen.resultText = Label("ResultText", loose, 120);
		looseScreen.resultText.gameObject.AddComponent<ZoomIn>();
		looseScreen.resultText1 = Label("ResultTime", loose);
		looseScreen.resultText2 = Label("RecordText", loose);
		looseScreen.achievesTitle = Label("AchievesTitle", loose);
		looseScreen.AchPanel = Ui("AchPanel", loose, 1200, 200);
		looseScreen.grid1 = Ui("Grid1", loose, 1200, 10);
		looseScreen.grid2 = Ui("Grid2", loose, 1200, 10);
		looseScreen.ded = Ui("Ded", loose, 300, 300);
		looseScreen.aDesc = Label("AchieveDescription", loose);
		// Two hidden icon templates: the opened one also gets a text label and a Button, while the
		// share one gets only an image.
		looseScreen.openedAchieveTemplate = AchieveIcon("OpenedAchieve", loose, true);
		looseScreen.shareAchieveTemplate = AchieveIcon("ShareAchieve", loose, false);
		// The share card starts hidden. The controller receives its RectTransform, which Ui always
		// creates.
		GameObject share = Ui("ShareImage", loose, 900, 900);
		share.SetActive(false);
		looseScreen.ShareImage = share.GetComponent<RectTransform>();
		Ui("ShareBack", share, 900, 900).AddComponent<Image>();
		Ui("ShareLogo", share, 400, 200).AddComponent<Image>();
		looseScreen.shareText = Label("ShareText", share, 80);
		looseScreen.shareText.gameObject.AddComponent<FontFitter>();
		looseScreen.shareTime = Label("ShareTime", share, 120);
		looseScreen.shareTime.gameObject.AddComponent<FontFitter>();
		looseScreen.shareIcons = Ui("ShareIcons", share, 900, 200);
		Btn("LoosePlayButton", loose, game.LoosePlayButton);
		// The loose-screen menu button is kept for the hint's menubtn.
		GameObject looseMenu = Btn("LooseMenuButton", loose, game.LooseMenuButton).gameObject;
		Anchor(looseMenu, 0.3f, 0.1f);
		Btn("Share", loose, looseScreen.Share);
		looseScreen.acontroller = achievesScreen;

		// Main UI
		GameObject mainUI = Panel("MainUI", true);
		game.MainUI = mainUI;
		game.lifeText = Label("lifeText", mainUI);
		// lifeText sits top-left and deathText top-right; timeText keeps the anchors Ui leaves.
		Anchor(game.lifeText.gameObject, 0.05f, 0.95f);
		game.timeText = Label("timeText", mainUI);
		game.deathText = Label("deathText", mainUI);
		Anchor(game.deathText.gameObject, 0.9f, 0.95f);
		game.pauseButton = Btn("PauseButton", mainUI, game.PauseButton).gameObject;
		SuperLine superLine = Ui("SuperLine", mainUI, 600, 40).AddComponent<SuperLine>();
		Anchor(superLine.gameObject, 0.5f, 0.05f);
		superLine.bottom = Ui("SuperBottom", superLine.gameObject, 600, 40);
		superLine.top = Ui("SuperTop", superLine.gameObject, 600, 40);
		Image fill = superLine.top.AddComponent<Image>();
		// SuperTop's Image starts with fillAmount 0, an empty bar drawn over SuperBottom.
		fill.fillAmount = 0;
		superLine.blink = Ui("SuperBlink", superLine.gameObject, 40, 40).GetComponent<RectTransform>();
		game.superLine = superLine;

		// Dialogs
		GameObject dialogs = Panel("Dialogs", true);
		// Fader starts hidden with a fully transparent black Image. EndDialog is its child, so it
		// can only show while the fader is active.
		GameObject faderGO = Ui("Fader", dialogs, 1920, 1080);
		faderGO.SetActive(false);
		faderGO.AddComponent<Image>().color = new Color(0, 0, 0, 0);
		Fader fader = faderGO.AddComponent<Fader>();
		game.fader = faderGO;
		GameObject endGO = Ui("EndDialog", faderGO, 1000, 700);
		endGO.SetActive(false);
		EndDialog end = endGO.AddComponent<EndDialog>();
		fader.ed = end;
		end.titul = Label("Title", endGO, 100, 800);
		end.titul.gameObject.AddComponent<FontWFitter>();
		end.count = Label("Count", endGO);
		end.watchAd = Label("WatchText", endGO);
		// Both close buttons and the chance windows' cancel buttons all lead to the same
		// SecondChanceCancel.
		end.watchAdBtn = Btn("WatchAd", endGO, game.showSecondChance).gameObject;
		end.close1 = Btn("Close1", endGO, game.SecondChanceCancel).gameObject;
		end.close2 = Btn("Close2", endGO, game.SecondChanceCancel).gameObject;

		GameObject chance = Ui("SecondChanceWindow", dialogs, 800, 500);
		chance.SetActive(false);
		game.SecondChanceWindow = chance;
		Btn("SecondChanceOk", chance, game.SecondChanceOk);
		Btn("SecondChanceCancel", chance, game.SecondChanceCancel);
		GameObject retry = Ui("SecondChanceRepeatWindow", dialogs, 800, 500);
		retry.SetActive(false);
		game.SecondChanceRepeatWindow = retry;
		Btn("SecondChanceRepeat", retry, game.SecondChanceRepeat);
		Btn("SecondChanceRepeatCancel", retry, game.SecondChanceCancel);

		// AimControl is cross-linked with the game, EndDialog and the achievement popup built
		// below, which is why agotctl is set only once that popup exists.
		GameObject aimGO = Ui("AimWindow", dialogs, 800, 500);
		aimGO.SetActive(false);
		AimControl aim = aimGO.AddComponent<AimControl>();
		aim.controller = game;
		aim.label = Label("AimText", aimGO);
		Btn("AimWindowClose", aimGO, aim.OnAimWindowClose);
		game.aimControl = aim;
		end.ac = aim;

		GameObject gotGO = Ui("AchieveGot", dialogs, 600, 150);
		gotGO.SetActive(false);
		// The popup reports to the achievements screen controller, and its star and coin sprites
		// are blank.
		AchieveGotController got = gotGO.AddComponent<AchieveGotController>();
		got.controller = achievesScreen;
		got.logo = Ui("AchieveGotLogo", gotGO, 100, 100).AddComponent<Image>();
		got.text = Label("AchieveGotText", gotGO);
		got.snd_hohoho = Sound("Hohoho");
		got.starSprite = Blank("star");
		got.coinSprite = Blank("coin");
		game.achieveGot = gotGO;
		aim.agotctl = got;

		GameObject hintScreen = Ui("HintScreen", dialogs, 1920, 1080);
		hintScreen.AddComponent<Image>();
		game.hintScreen = hintScreen;

		// The hint overlay is itself a full-screen Button whose click calls hint.go; its
		// CanvasGroup is the area field.
		GameObject hintGO = Ui("Hint", dialogs, 1920, 1080);
		HintController hint = hintGO.AddComponent<HintController>();
		hint.area = hintGO.AddComponent<CanvasGroup>();
		hintGO.AddComponent<Button>().onClick.AddListener(hint.go);
		hint.controller = game;
		hint.img = Ui("Pointer", hintGO, 200, 200).GetComponent<RectTransform>();
		hint.txt = Label("HintText1", hintGO);
		hint.txt2 = Label("HintText2", hintGO);
		hint.txt3 = Label("HintText3", hintGO);
		hint.txt4 = Label("HintText4", hintGO);
		hint.arrow1 = Ui("Arrow1", hintGO, 100, 100);
		hint.arrow2 = Ui("Arrow2", hintGO, 100, 100);
		// The hint points at objects built earlier: the loose menu button, both upgrade holders,
		// the coin and life labels and the super bar.
		hint.menubtn = looseMenu;
		hint.upgr = upgradeButton;
		hint.upgr2 = upgrade2;
		hint.money = game.deathText.gameObject;
		hint.lifes = game.lifeText.gameObject;
		hint.super = superLine.gameObject;
		game.hintNew = hint;
		looseScreen.hint = hint;

		GameObject introGO = Ui("Intro", dialogs, 1920, 1080);
		IntroController intro = introGO.AddComponent<IntroController>();
		// 75 frames at Clip's 25 frames a second make a 3-second intro that does not loop.
		intro.movie = Clip("IntroMovie", introGO, 75, false);
		intro.btn = Btn("GoGame", introGO, intro.GoGame).gameObject;
		game.Intro = introGO;

		// The world
		SpawnerController spawner = Go("Spawner", null, 10, 0).AddComponent<SpawnerController>();
		game.spawner = spawner;
		GameObject lanes = Go("SpawnPoints", null, 10, 0);
		spawner.spawnPositions = new Transform[] { Go("Lane1", lanes, 10, -1.5f).transform, Go("Lane2", lanes, 10, 0).transform, Go("Lane3", lanes, 10, 1.5f).transform };
		GameObject bosses = Go("Bosses", null, 0, 0);
		spawner.bossesGO = bosses;

		GameObject tuning = Ui("Tuning", dialogs, 400, 800);
		SlidersChange sliders = tuning.AddComponent<SlidersChange>();
		sliders.pi = playerInfo;
		sliders.sc = spawner;
		// Each tuning field calls its SlidersChange method when editing ends; Field drops the
		// typed text.
		Field("slider_speed", tuning, sliders.speed);
		Field("slider_doublechance", tuning, sliders.doubleChance);
		Field("slider_damage", tuning, sliders.damage);
		Field("slider_damageLow", tuning, sliders.damageLow);
		Field("slider_square", tuning, sliders.square);
		Field("slider_vradius", tuning, sliders.vradius);
		Field("slider_vdamage", tuning, sliders.vdamage);
		Field("slider_vspeed", tuning, sliders.vspeed);
		Field("slider_rspeed", tuning, sliders.rspeed);
		Field("slider_rinterval", tuning, sliders.rinterval);
		Field("slider_rhealth", tuning, sliders.rhealth);

		// The rabbit is an inactive template and the only entry in spawner.rabbit. Its death and
		// flight states call Hide when they end.
		GameObject rabbit = Go("Rabbit", null, 10, 0);
		rabbit.SetActive(false);
		RabbitController rabbitController = rabbit.AddComponent<RabbitController>();
		rabbitController.snd_die = rabbitDie;
		rabbitController.snd_scream = rabbitScream;
		Anim(rabbit, ("RabbitIdle", 0.8f, true, null), ("RabbitDeath", 0.5f, false, "Hide"), ("RabbitFlight", 1, false, "Hide"));
		// Body and head each get a renderer and three blank state sprites, named part_0 to part_2.
		foreach (string part in new[] { "RabbitBody", "RabbitHead" }) {
			GameObject piece = Go(part, rabbit, 10, 0);
			piece.AddComponent<SpriteRenderer>();
			piece.AddComponent<OrderLayer>().states = new Sprite[] { Blank(part + "_0"), Blank(part + "_1"), Blank(part + "_2") };
		}
		spawner.rabbit = new GameObject[] { rabbit };

		// The gun sits at x -7; its start point and barrel are children placed in world units just
		// right of it.
		GameObject gunGO = Go("Gun", null, -7, 0);
		GunController gun = gunGO.AddComponent<GunController>();
		Anim(gunGO, ("GunIdle", 1, true, null), ("GunShot", 0.3f, false, null));
		gun.startPoint = Go("StartPoint", gunGO, -6, 0);
		gun.stvol = Go("Barrel", gunGO, -6.5f, 0);
		gun.shots = shots;
		gun.spawner = spawner.gameObject;
		gun.snd_shot = Sound("GunShotSound");
		game.gunGO = gunGO;

		// The iron is an inactive template given to the gun. Every state except IronFly calls Hide
		// at its end, after 0.4 or 0.5 seconds.
		GameObject iron = Go("Iron", null, -6, 0);
		iron.SetActive(false);
		IronController ironController = iron.AddComponent<IronController>();
		ironController.controller = game;
		ironController.bosses = bosses;
		ironController.snd_explosion = Sound("Explosion");
		ironController.snd_water = Sound("Splash");
		Anim(iron, ("IronFly", 1, true, null), ("IronExplode", 0.4f, false, "Hide"), ("IronExplode1", 0.4f, false, "Hide"),
			("IronExplode2", 0.4f, false, "Hide"), ("IronCrit", 0.5f, false, "Hide"), ("IronMiss", 0.4f, false, "Hide"));
		Go("IronSprite", iron, -6, 0).AddComponent<SpriteRenderer>();
		gun.ironTemplate = iron;

		GameObject emmyGO = Go("Emmy", null, -5.5f, 0.5f);
		GrandDaughterController emmy = emmyGO.AddComponent<GrandDaughterController>();
		Anim(emmyGO, ("EmmyIdle", 1, true, null), ("EmmyLaught", 1.5f, false, null), ("EmmyHypno", 1, true, null));
		emmy.startPoint = Go("EmmyStartPoint", emmyGO, -5, 0.6f);
		emmy.gun = Go("EmmyGun", emmyGO, -5.2f, 0.5f);
		emmy.gun2 = Go("EmmyGun2", emmyGO, -5.2f, 0.4f);
		GameObject body = Go("Body", emmyGO, -5.5f, 0.5f);
		Go("EmmyTorso", body, -5.5f, 0.5f).AddComponent<SpriteRenderer>();
		Go("EmmyHead", body, -5.5f, 0.9f).AddComponent<SpriteRenderer>();
		emmy.emmyBody = body.transform;
		GameObject emmyShotGO = Go("Shot", emmyGO, -5, 0.6f);
		// The shot animation calls setShot at its end after 0.3 s. EmmyShot links back to Emmy,
		// and emmyShot receives the Animator that Anim has just added.
		Anim(emmyShotGO, ("EmmyShot", 0.3f, false, "setShot"));
		emmyShotGO.AddComponent<EmmyShot>().emmy = emmy;
		emmy.emmyShot = emmyShotGO.GetComponent<Animator>();
		emmy.shots = shots;
		emmy.spawner = spawner.gameObject;
		emmy.emma_voice = Sound("EmmaVoice");
		emmy.snd_shot = Sound("EmmyShotSound");
		// Bullet template, inactive, with head and trail children.
		GameObject bullet = Go("Bullet", null, -5, 0.6f);
		bullet.SetActive(false);
		bullet.AddComponent<BulletController>();
		Go("BulletHead", bullet, -5, 0.6f);
		Go("BulletTrail", bullet, -5, 0.6f);
		emmy.bulletTemplate = bullet;

		// One super sound and one death sound serve all five bosses.
		AudioSource bossSuper = Sound("BossSuper");
		AudioSource bossDeath = Sound("BossDeathSound");
		// Only the first boss's Die child starts active. Boss creates Progress and Die as children
		// 0 and 1 before Clip appends Idle and Super, which is what lets GetChild(1) find the
		// death Animator.
		Boss1Controller boss1 = Boss<Boss1Controller>("Boss1", bosses, got, bossSuper, bossDeath, "RabbitBossDeath", true);
		boss1.idleBody = Clip("Idle", boss1.gameObject, 40, true);
		boss1.superBody = Clip("Super", boss1.gameObject, 25, false);
		boss1.dieBody = boss1.transform.GetChild(1).GetComponent<Animator>();
		Boss2Controller boss2 = Boss<Boss2Controller>("Boss2", bosses, got, bossSuper, bossDeath, "HedgehodDead", false);
		boss2.idleBody = Clip("Idle", boss2.gameObject, 40, true);
		boss2.superBody = Clip("Super", boss2.gameObject, 25, false);
		boss2.dieBody = boss2.transform.GetChild(1).GetComponent<Animator>();
		boss2.smoke = Anim(Go("Smoke", boss2.gameObject, 10, 0), ("HedgShot", 0.5f, false, null));
		Boss3Controller boss3 = Boss<Boss3Controller>("Boss3", bosses, got, bossSuper, bossDeath, "RacoonDie", false);
		boss3.idleBody = Clip("Idle", boss3.gameObject, 40, true);
		boss3.dieBody = boss3.transform.GetChild(1).GetComponent<Animator>();
		// The raccoon and the mushroom have an Attack body named Super instead of a GAF clip; its
		// attack component links back to the boss.
		boss3.superBody = Attack("RacDeath", boss3.gameObject);
		boss3.superBody.gameObject.AddComponent<Boss3Attack>().bc = boss3;
		boss3.eye = Go("Eye", boss3.gameObject, 10, 0.5f).transform;
		boss3.laser = Go("Laser", boss3.gameObject, 10, 0.5f).transform;
		boss3.daughter = emmy;
		Boss4Controller boss4 = Boss<Boss4Controller>("Boss4", bosses, got, bossSuper, bossDeath, "MushDeath", false);
		boss4.idleBody = Clip("Idle", boss4.gameObject, 40, true);
		boss4.dieBody = boss4.transform.GetChild(1).GetComponent<Animator>();
		boss4.superBody = Attack("MushAttackReal", boss4.gameObject);
		boss4.superBody.gameObject.AddComponent<Boss4Attack>().bc = boss4;
		boss4.gcontroller = game;
		Boss5Controller boss5 = Boss<Boss5Controller>("Boss5", bosses, got, bossSuper, bossDeath, "KrakenDeath", false);
		boss5.idleBody = Clip("Idle", boss5.gameObject, 40, true);
		// The Kraken's idle clip also gets an Animator with a single KrakenJump state.
		Anim(boss5.idleBody.gameObject, ("KrakenJump", 0.5f, false, null));
		boss5.dieBody = boss5.transform.GetChild(1).GetComponent<Animator>();
		boss5.superBody = Attack("KrakenAttack", boss5.gameObject);
		boss5.superBody.gameObject.AddComponent<BossAttack>().bc = boss5;
		boss5.gcontroller = game;
		boss5.spawner = spawner.gameObject;
		// Bosses are listed 1 to 5, the order the tests reach with MakeBoss at seconds 50, 180,
		// 310, 440 and 570.
		spawner.bosses = new GameObject[] { boss1.gameObject, boss2.gameObject, boss3.gameObject, boss4.gameObject, boss5.gameObject };

		// Weather
		GameObject cloudsGO = Go("Clouds", null, 0, 3);
		cloudsGO.AddComponent<SpriteRenderer>();
		game.clouds = cloudsGO.AddComponent<CloudsMove>();
		BurnController burn = Go("Burn", null, 0, 0).AddComponent<BurnController>();
		burn.level = Go("Level", burn.gameObject, 0, -3).AddComponent<SpriteRenderer>();
		burn.level_up = Go("LevelUp", burn.gameObject, 0, 2).AddComponent<SpriteRenderer>();
		burn.tree = Go("Tree", burn.gameObject, -7, 2).AddComponent<SpriteRenderer>();
		// Each pair is indexed 0 then 1, the plain sprite and then the burnt one, going by their
		// names.
		burn.slevel = new Sprite[] { Blank("level"), Blank("level_burnt") };
		burn.slevel_up = new Sprite[] { Blank("level_up"), Blank("level_up_burnt") };
		burn.stree = new Sprite[] { Blank("tree"), Blank("tree_burnt") };
		game.burn = burn;
		GameObject riverGO = Go("River", null, 0, -3.5f);
		riverGO.AddComponent<SpriteRenderer>();
		game.river = riverGO.AddComponent<RiverController>();
		GameObject treeFire = Go("TreeFire", null, -7, 2);
		treeFire.SetActive(false);
		// Three fires at x -7, -6 and -5 (-8 + i), each hidden inside the hidden TreeFire.
		for (int i = 1; i <= 3; i++) {
			GameObject fire = Go("Fire" + i, treeFire, -8 + i, 2);
			fire.AddComponent<SpriteRenderer>().sprite = Blank("fire");
			fire.SetActive(false);
		}
		game.treeFire = treeFire;
		// The meteor starts at y 10; its rock and land crater sprites are blank.
		MeteorController meteor = Go("Meteor", null, 0, 10).AddComponent<MeteorController>();
		Anim(meteor.gameObject, ("MeteorFlight", 1, true, null), ("MeteorExplode", 0.5f, false, null));
		Go("MeteorRock", meteor.gameObject, 0, 10);
		Go("MeteorFire", meteor.gameObject, 0, 10);
		Go("Crater", meteor.gameObject, 0, 10).AddComponent<SpriteRenderer>();
		meteor.spawner = spawner.gameObject;
		meteor.bosses = bosses;
		meteor.sound = Sound("MeteorSound");
		meteor.rockVoronka = Blank("crater_rock");
		meteor.landVoronka = Blank("crater_land");
		game.meteor = meteor;
		// Thunders starts inactive, with one Thunder state of 0.5 s.
		Thunders thunders = Go("Thunders", null, 0, 0).AddComponent<Thunders>();
		thunders.gameObject.AddComponent<SpriteRenderer>().sprite = Blank("lightning");
		thunders.gameObject.SetActive(false);
		Anim(thunders.gameObject, ("Thunder", 0.5f, false, null));
		thunders.spawner = spawner;
		thunders.sound = Sound("ThunderSound");
		game.thunders = thunders;
		TornadoController tornado = Go("Tornado", null, 0, 0).AddComponent<TornadoController>();
		Anim(tornado.gameObject, ("TornadoIn", 0.5f, false, null), ("TornadoDie", 0.5f, false, "Hide"));
		Go("Funnel", tornado.gameObject, 0, 0).AddComponent<SpriteRenderer>();
		tornado.spawner = spawner.transform;
		tornado.sound = Sound("TornadoSound");
		game.tornado = tornado;
		GameObject grandma = Go("Grandma", null, -8, -1);
		grandma.AddComponent<GrandController>();
		grandma.AddComponent<SpriteRenderer>().sprite = Blank("grandma");
		// Grandma's Animator is built directly: the Scream state lasts 1 second and calls
		// UnsetScream at second 1, its end.
		Animator scream = grandma.AddComponent<Animator>();
		scream.AddState("GrandmaIdle", 1, true);
		scream.AddState("Scream", 1, false, "Scream", (1, "UnsetScream"));
	}

	/// <summary>
	/// Sets the world position after parenting, so x and y are world coordinates even for children,
	/// and z is always 0.
	/// </summary>
	static GameObject Go(string name, GameObject parent, float x, float y) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.SetParent(parent.transform);
		}
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// The RectTransform is sized width by height; its position and anchors are left as created.
	/// </summary>
	static GameObject Ui(string name, GameObject parent, float width, float height) {
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null) {
			go.transform.SetParent(parent.transform);
		}
		go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
		return go;
	}

	/// <summary>A root canvas with a ScreenController.</summary>
	static GameObject Panel(string name, bool active, float width = 1920, float height = 1080) {
		GameObject go = Ui(name, null, width, height);
		go.AddComponent<Canvas>();
		// Only names ending in Screen get a ScreenController, so MenuScreen gets one and MainUI
		// and Dialogs do not.
		if (name.EndsWith("Screen")) {
			go.AddComponent<ScreenController>();
		}
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Makes an anchor box 0.1 wide and high, centred on (x, y). For (0.1, 0.3) it spans (0.05,
	/// 0.25) to (0.15, 0.35); values are not clamped to 0..1.
	/// </summary>
	static void Anchor(GameObject go, float x, float y) {
		RectTransform rt = go.GetComponent<RectTransform>();
		rt.anchorMin = new Vector2(x - 0.05f, y - 0.05f);
		rt.anchorMax = new Vector2(x + 0.05f, y + 0.05f);
	}

	/// <summary>
	/// Height comes before width, unlike Ui; with the defaults a label is 600 by 60.
	/// </summary>
	static Text Label(string name, GameObject parent, float height = 60, float width = 600) {
		return Ui(name, parent, width, height).AddComponent<Text>();
	}

	/// <summary>
	/// Every button is 200 by 100 with an Image; a null click adds no listener, which the
	/// achievement template relies on.
	/// </summary>
	static Button Btn(string name, GameObject parent, UnityAction click) {
		GameObject go = Ui(name, parent, 200, 100);
		go.AddComponent<Image>();
		Button b = go.AddComponent<Button>();
		if (click != null) {
			b.onClick.AddListener(click);
		}
		return b;
	}

	static void Field(string name, GameObject parent, UnityAction edited) {
		// The typed string is ignored; edited runs with no argument every time editing ends.
		Ui(name, parent, 300, 50).AddComponent<InputField>().onEndEdit.AddListener(text => edited());
	}

	static AudioSource Sound(string name) {
		return Go(name, sounds, 0, 0).AddComponent<AudioSource>();
	}

	static Sprite Blank(string name) {
		// Each call makes a new Sprite, so two calls with one name, such as the badges, give
		// separate objects.
		return new Sprite(name);
	}

	/// <summary>States as (name, seconds, loops, method called at the end or null).</summary>
	static Animator Anim(GameObject go, params (string name, float length, bool loop, string end)[] states) {
		Animator a = go.AddComponent<Animator>();
		foreach ((string name, float length, bool loop, string end) s in states) {
			// A state with an end method gets one event at a time equal to its length. For
			// example, ("RabbitDeath", 0.5, false, "Hide") calls Hide at 0.5 s; states without an
			// end method get no event.
			if (s.end == null) {
				a.AddState(s.name, s.length, s.loop);
			} else {
				a.AddState(s.name, s.length, s.loop, null, (s.length, s.end));
			}
		}
		return a;
	}

	/// <summary>A GAF clip at 25 frames a second with a blank asset.</summary>
	static GAFMovieClip Clip(string name, GameObject parent, uint frames, bool loop) {
		// The clip takes its parent's world position, and its length is frames divided by 25, so
		// 40 frames last 1.6 s and 25 frames last 1 s.
		GAFMovieClip clip = Go(name, parent, parent.transform.position.x, parent.transform.position.y).AddComponent<GAFMovieClip>();
		clip.asset = new GAFAnimationAsset { frameCount = frames, frameRate = 25 };
		clip.settings.looped = loop;
		return clip;
	}

	/// <summary>A boss's attack body: one state that calls AttackEnds at its end.</summary>
	static Animator Attack(string state, GameObject boss) {
		// Every attack body is named Super, sits at x 10, starts inactive and calls AttackEnds
		// after 1.5 s.
		GameObject go = Go("Super", boss, 10, 0);
		go.SetActive(false);
		return Anim(go, (state, 1.5f, false, "AttackEnds"));
	}

	/// <summary>An inactive boss with its progress bar (child 0) and death body (child 1).</summary>
	static T Boss<T>(string name, GameObject bosses, AchieveGotController got, AudioSource super, AudioSource death, string deathState, bool dieActive) where T : BossController {
		// Bosses start inactive at (10, -2.5) under the Bosses parent.
		GameObject go = Go(name, bosses, 10, -2.5f);
		go.SetActive(false);
		T boss = go.AddComponent<T>();
		boss.gcontrol = got;
		boss.sound_super = super;
		boss.sound_death = death;
		// Progress must be created first and Die second. Callers find Die as GetChild(1), and the
		// Kraken test reads ProgressFill as child 1 of Progress.
		GameObject progress = Go("Progress", go, 10, -1);
		Anim(progress, ("BossProgShow", 0.5f, false, null));
		Go("ProgressBack", progress, 10, -1).AddComponent<SpriteRenderer>();
		Go("ProgressFill", progress, 10, -1).AddComponent<SpriteRenderer>();
		GameObject die = Go("Die", go, 10, -2.5f);
		die.SetActive(dieActive);
		die.AddComponent<SpriteRenderer>();
		// Die loops Empty until its death state plays, which calls Death at 1 s; BossDeath links
		// back to the boss.
		Anim(die, ("Empty", 1, true, null), (deathState, 1, false, "Death"));
		die.AddComponent<BossDeath>().bc = boss;
		return boss;
	}

	static GameObject AchieveIcon(string name, GameObject parent, bool button) {
		// Icons are hidden 150 by 150 templates; only the button variant gets the extra label and
		// a Button.
		GameObject go = Ui(name, parent, 150, 150);
		go.SetActive(false);
		Ui(name + "Image", go, 150, 150).AddComponent<Image>();
		if (button) {
			Label(name + "Text", go);
			go.AddComponent<Button>();
		}
		return go;
	}
}
