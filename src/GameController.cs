/*
 * Runs one Unity game session and the menus around it. Awake and Start choose between the intro
 * movie and the menu. The play buttons lead into RealPlayButton, which resets the weather effects
 * and calls StartGame. While isStarted is true and the game is neither paused nor frozen, Update
 * drives a timeline of scripted events keyed to elapsed seconds, the super-power meter, time
 * achievements and tap-to-shoot. KillCitizen takes lives away; when the last one goes, it logs
 * analytics and hands over to the fader, after which the second-chance methods either resume
 * through RepeatGame or show the lose screen. Kill and death counters, the hint flag, sound
 * settings and the time record persist in PlayerPrefs.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class GameController : MonoBehaviour {
    public bool isPaused;
    public GameObject pauseButton;
    public GameObject achieveGot;
    public GameObject hintScreen;
    public GameObject aButton;
    public GameObject uButton;
    public GameObject fader;
    public GameObject Intro;
    public GameObject shotsGO;
    public GameObject MainUI;

    public GameObject MenuScreen;
    public GameObject UpgradeScreen;
    public GameObject PauseScreen;
    public GameObject LooseScreen;
    public GameObject AchievesScreen;

    public GameObject SecondChanceWindow;
    public GameObject SecondChanceRepeatWindow;
    public Text recordText;

    public PlayerInfo playerInfo;
    public GoogleAnalyticsV3 gAnalitycs;

    //audio
    public GameObject sounds;
    public AudioSource musicTheme;
    public AudioSource treeFireSound;
    public AudioSource snd_loose;
    public AudioSource snd_start;
    public AudioSource snd_button;
    /// <summary>
    /// One clip from this array is picked at random on each citizen loss that does not end the run.
    /// </summary>
    public AudioSource[] snd_scream;
    /// <summary>
    /// Music volume outside play; StopGame sets it, while RealPlayButton and RepeatGame raise it to
    /// themeMax.
    /// </summary>
    public float themeMin = 0.2f;
    public float themeMax = 0.5f;

    /// <summary>
    /// Paired icon sets that setSoundAndMusic keeps opposite: when sound is on, every sound_on
    /// object is active and every sound_off object is inactive, and the reverse when it is off.
    /// </summary>
    public GameObject[] sound_on;
    public GameObject[] sound_off;
    public GameObject[] music_on;
    public GameObject[] music_off;


    public GameObject gunGO;
    private GunController gun;

    public SpawnerController spawner;
	private AdmobAdvertisments ads;

    public bool isStarted;

    /// <summary>
    /// Remaining lives in the current run, loaded from playerInfo in StartGame and from
    /// getSecondChance in RepeatGame.
    /// </summary>
    private int life;
    /// <summary>
    /// Kills since the last StartGame or StopGame; StopGame moves this count into death1, and the
    /// score shown is always death plus death1.
    /// </summary>
    private int death;
    private int death1;
    /// <summary>
    /// Seconds of play, advanced only while dontShowHint is true, so the clock stands still while
    /// the hint screen is up.
    /// </summary>
    private float time;
    
    public Text lifeText;
    public Text timeText;
    public Text deathText;

    /// <summary>
    /// Last time threshold rewarded; Update compares it against the thresholds from 1200 seconds
    /// down to 60.
    /// </summary>
    private int timeAchieveReached;
    /// <summary>
    /// Running total across all sessions, reloaded from PlayerPrefs in StartGame and saved again on
    /// every KillCitizen call.
    /// </summary>
    private int diedCitizens;
    private int killAll;
    private int killAllDaughter;

    private bool upgradesUnlocked;

    public AimControl aimControl;
    /// <summary>
    /// 1 until HideHint stores 0 in PlayerPrefs; while it is 1, Start plays the intro and
    /// checkNeedHint shows the hint screen.
    /// </summary>
    private int needHint = 1;

    /// <summary>
    /// While false, the session clock, scripted events and super meter in Update pause, but taps
    /// still fire the gun.
    /// </summary>
    public bool dontShowHint = true;
    public HintController hintNew;

    private Twirl twirl;
    /// <summary>
    /// twAngle eases toward twAngleT each frame; with twMax at 60, the target flips between 300 and
    /// 420 degrees, so the swirl swings back and forth around 360.
    /// </summary>
    private float twAngle = 360;
    private float twAngleT = 360;
    private float twMax = 60;

    /// <summary>
    /// Super meter running from 0 to 1. oldsuper keeps its whole percentage from before the current
    /// frame, so the progress bar is only refreshed when that percentage changes.
    /// </summary>
    private float super;
    private int oldsuper;
    public float superTimeNeed = 28; //sec time to recive Super
    public CloudsMove clouds;

    public BurnController burn;
    public SuperLine superLine;
    public MeteorController meteor;
    public Thunders thunders;

    public GameObject treeFire;
    public RiverController river;

    public TornadoController tornado;
    /// <summary>
    /// Holds a value in the same units as the elapsed whole seconds, which Update compares against
    /// and SecondChanceGo passes back to MakeBoss; 0 means no boss.
    /// </summary>
    private int bossAlive;

    private string FLURRY_API = "YOUR_FLURRY_API_KEY";
    public float m_refreshTime = 0.5f;

    private int m_frameCounter = 0;
    private float m_timeCounter = 0.0f;
    private float m_lastFramerate = 0.0f;

    /// <summary>
    /// Chooses how MenuButtonUpgrade leaves the upgrade screen: when true, it only fades the
    /// screens out instead of going through MenuButton.
    /// </summary>
    private bool fromLooseScreen;

    public void setBossAlive(int boss) {
        bossAlive = boss;
    }

    public void setBossDie() {
        bossAlive = 0;
    }

	/// <summary>
	/// Caches the sibling components used throughout, then applies the saved sound settings before
	/// any screen is shown.
	/// </summary>
	void Awake() {
        // Caps the frame rate at 25. Per-frame steps such as the twirl easing, which divides the
        // gap by 40, advance once per frame, so their speed follows this rate.
        Application.targetFrameRate = 25;

        playerInfo = GetComponent<PlayerInfo>();
        gun = gunGO.GetComponent<GunController>();
		ads = GetComponent <AdmobAdvertisments>();
        gAnalitycs = GetComponent <GoogleAnalyticsV3>();


        setSoundAndMusic();
        // Puts the screens into their menu state silently: MenuButton(false) resets the weather,
        // stops any game and clears the level without the click sound.
        MenuButton(false);
        needHint = PlayerPrefs.GetInt("needHint", 1);
        hintScreen.SetActive(false);

        Intro.SetActive(false);
        Debug.Log(needHint+" hint");

        twirl = GetComponent<Twirl>();
    }

	// Use this for initialization
	void Start () {
        // On a first launch the intro movie plays with the music muted and the menu and main UI
        // hidden; StartAfterIntro later restores them.
        if (needHint == 1)
        {
            musicTheme.mute = true;
            MenuScreen.SetActive(false);
            Intro.SetActive(true);
            Intro.GetComponent<IntroController>().StartMovie();
            MainUI.SetActive(false);
        }
        else
        {
            MenuScreen.SetActive(true);
        }

        // Flurry sessions run only outside the editor, while Google Analytics sessions run
        // everywhere; OnDestroy pairs both.
        if (!Application.isEditor)
        {
            FlurryAgent.Instance.onStartSession(FLURRY_API);
        }
        gAnalitycs.StartSession();

        // These overlay screens are switched on here, after Awake's MenuButton(false) has already
        // asked their ScreenController components to fade out.
        LooseScreen.SetActive(true);
        UpgradeScreen.SetActive(true);
        AchievesScreen.SetActive(true);
        PauseScreen.SetActive(true);
	}

    void OnDestroy()
    {
        if (!Application.isEditor)
        {
            FlurryAgent.Instance.onEndSession();
        }
        gAnalitycs.StopSession();
    }

    /// <summary>
    /// Called once the intro finishes. It goes straight into a game, then unmutes and restarts the
    /// theme from its beginning with Stop followed by Play.
    /// </summary>
    public void StartAfterIntro()
    {
        Intro.SetActive(false);
        RealPlayButton();
        musicTheme.mute = false;
        musicTheme.Stop();
        musicTheme.Play();
        snd_start.Play();
        MenuScreen.SetActive(true);
        MainUI.SetActive(true);
    }

    public void checkNeedHint() {
        // Setting dontShowHint to false halts the clock and the scripted timeline in Update until
        // HideHint sets it back.
        if (needHint == 1) {
            hintScreen.SetActive(true);
            dontShowHint = false;
        }
    }

    public void HideHint() {
        // Acts only on the first run; storing 0 means later launches skip both the intro and this
        // hint.
        if (needHint == 1) {
            hintScreen.SetActive(false);
            dontShowHint = true;
            needHint = 0;
            PlayerPrefs.SetInt("needHint", needHint);
        }
    }

    public void GotAchieve(string name) {
        achieveGot.GetComponent<AchieveGotController>().Show(name);
    }


    /// <summary>
    /// Resets the per-run counters and starts spawning. time, death and death1 go to zero here, but
    /// not in RepeatGame, so a second chance continues the same run.
    /// </summary>
    public void StartGame()
    {
        isStarted = true;

        life = (int)playerInfo.getLifes();
        time = 0;
        death = 0;
        death1 = 0;
        gun.shotsCnt = 0;

        lifeText.text = life.ToString();
        deathText.text = (death+death1).ToString();
		spawner.StartSpawn ();

        diedCitizens = PlayerPrefs.GetInt("diedCitizens", 0);
        achieveGot.GetComponent<AchieveGotController>().StartGame();

    }

    /// <summary>
    /// Converts this stretch's kills into skins, then moves them into death1. For example, 12 kills
    /// followed by a loss gives death1 = 12 and death = 0; after a second chance, 3 more kills show
    /// a score of 15, and the next StopGame adds 3 skins.
    /// </summary>
    public void StopGame()
    {
        isStarted = false;
		spawner.StopSpawn ();
		if(death>0){
			playerInfo.addSkins (death);
		}
        death1 = death;
        death = 0;
        musicTheme.volume = themeMin;
    }

    // Update is called once per frame
    void Update()
    {
        
        // PauseButton sets timeScale to 0, which stops everything below, including shooting.
        if (!isPaused && isStarted && Time.timeScale>0)
        {
            if (twirl.enabled) {
                 // Closes 1/40 of the remaining gap each frame. From 360 toward 420 the first step
                 // gives 361.5; once within 1 degree, the target switches to the other side.
                 twAngle += (twAngleT - twAngle) / 40;
                if(Mathf.Abs(twAngleT - twAngle) < 1)
                {
                    if(twAngleT > 360)
                    {
                        twAngleT = 360-twMax;
                    } else
                    {
                        twAngleT = 360+twMax;
                    }
                }
                twirl.angle = twAngle;
            }


            if (dontShowHint)
            {
                time += Time.deltaTime;
                // Minutes and zero-padded seconds; for example, time 125.7 shows "2:05".
                timeText.text = string.Format("{0}:{1:00}", (int)time/60, (int)time%60);
                int ti = (int)time;
                if (bossAlive != ti)
                {
                    spawner.MakeBoss(ti);
                }

                // Timeline keyed to whole seconds: darkness at 70, lightning at 90, three tree
                // fires with thunder at 150, 160 and 170, the burn with the fires put out at 270,
                // thunder off at 272, meteors at 280, lava at 350, a tornado at 400, then thunder
                // and meteors again at 520.
                if(ti == 70)
                {
                    MakeDark();
                }
                else if(ti == 90) {
                    StartLightings();
                } else if(ti==150) {
                    treeFire.SetActive(true);
                    treeFireSound.Play();

                    treeFire.transform.GetChild(0).gameObject.SetActive(true); //fire 1
                    thunders.gameObject.SetActive(true);
                    thunders.startThunderAt(treeFire.transform.GetChild(0).position);
                } else if (ti == 160) {
                    treeFire.SetActive(true);
                    treeFireSound.Play();

                    treeFire.transform.GetChild(1).gameObject.SetActive(true); //fire 2
                    thunders.gameObject.SetActive(true);
                    thunders.startThunderAt(treeFire.transform.GetChild(1).position);
                } else if (ti == 170) {
                    treeFire.SetActive(true);
                    treeFireSound.Play();

                    treeFire.transform.GetChild(2).gameObject.SetActive(true); //fire 3
                    thunders.gameObject.SetActive(true);
                    thunders.startThunderAt(treeFire.transform.GetChild(2).position);
                } else if (ti == 270) {
                    burn.MakeBurn();
                    treeFire.SetActive(false);
                    treeFireSound.Stop();
                    thunders.startThunderAt(treeFire.transform.GetChild(2).position);
                } else if (ti == 272) {
                    thunders.gameObject.SetActive(false);
                } else if (ti == 280) {
                    meteor.startFire();
                } else if(ti == 350) {
                    river.setLava();
                } else if (ti == 400) {
                    meteor.stopFire();
                    tornado.MAX_PAUSE = 5;
                    tornado.ShowTornado();
                } else if (ti == 520) {
                    tornado.MAX_PAUSE = 10;
                    thunders.gameObject.SetActive(true);
                    meteor.startFire();
                }

                 // With superTimeNeed at 28 the meter fills in 28 seconds of clock time. Each time
                 // it fills, SuperPower fires and the need grows by 10%: 28, then 30.8, then
                 // 33.88. RealPlayButton puts it back to 28.
                 if(super<1) {
                    oldsuper = (int)(super * 100);
                    super += Time.deltaTime / superTimeNeed;
                }
                else {
                    hintNew.ShowSuper();
                    oldsuper = (int)(super * 100);
                    superTimeNeed *= 1.1f;
                    super = 0;
                    SuperPower();
                    
                    superLine.Fire();
                }
                // Compares whole percentages, so a change from 0.424 to 0.427 makes no call, while
                // one from 0.429 to 0.431 does.
                if(oldsuper != (int)(super * 100)) {
                    superLine.setProgress(super);
                } 

                //acieves time
                if (time >= 1200 && timeAchieveReached != 1200)
                {
                    timeAchieveReached = 1200;
                    GotAchieve("timeInBattle_7");
                }
                else if (time >= 900 && timeAchieveReached != 900)
                {
                    timeAchieveReached = 900;
                    GotAchieve("timeInBattle_6");
                }
                else if (time >= 600 && timeAchieveReached != 600)
                {
                    timeAchieveReached = 600;
                    GotAchieve("timeInBattle_5");
                }
                else if (time >= 420 && timeAchieveReached != 420)
                {
                    timeAchieveReached = 420;
                    GotAchieve("timeInBattle_4");
                }
                else if (time >= 300 && timeAchieveReached != 300)
                {
                    timeAchieveReached = 300;
                    GotAchieve("timeInBattle_3");
                }
                else if (time >= 180 && timeAchieveReached != 180)
                {
                    timeAchieveReached = 180;
                    GotAchieve("timeInBattle_2");
                }
                else if (time >= 60 && timeAchieveReached != 60)
                {
                    timeAchieveReached = 60;
                    GotAchieve("timeInBattle_1");
                }
            }

            if (Input.GetMouseButtonDown(0))
            {
                // Screen coordinates start at the bottom left, so a tap is skipped only when it is
                // both within the left 10% of the width and in the top 15% of the height.
                if (Input.mousePosition.x > Screen.width * 0.1f || Input.mousePosition.y < Screen.height*0.85f)
                {
                    Vector3 tpos = Input.mousePosition;
                    // ScreenToWorldPoint needs a distance from the camera; z = 10 places the
                    // target 10 units in front of it.
                    tpos.z = 10;
                    tpos = Camera.main.ScreenToWorldPoint(tpos);

                    gun.Shot(tpos);
                }
            }


        }
    }

    /// <summary>
    /// Fires a grid of special shots: x from -3 to 8 (12 columns) by y from -1.5 to 2.5 (5 rows),
    /// giving 60 shots.
    /// </summary>
    private void SuperPower()
    {
        for(float x =-3; x < 9; x++)
        {
            for (float y = -1.5f; y < 3.5f; y++)
            {
                gun.Shot(new Vector3(x, y, 0), true);
            }
        }

    }

    /// <summary>
    /// Used on the way back to the menu. Unlike RealPlayButton, it hides only the treeFire parent
    /// and leaves the individual fire children as they are.
    /// </summary>
    public void weatherReset()
    {
        burn.Reset();
        river.Reset();
        thunders.gameObject.SetActive(false);
        meteor.stopFire();
        treeFireSound.Stop();
        treeFire.SetActive(false);
        tornado.HideTornado();
    }

    /// <summary>
    /// -1 is a marker that KillCitizen replaces with all remaining lives.
    /// </summary>
    public void KillAllCitizen()
    {
        KillCitizen(-1);
    }

    public void KillCitizen()
    {
        KillCitizen(1);
    }

    /// <summary>
    /// Ignored when no game is running. cnt is the number of lives lost, and -1 means all of them.
    /// </summary>
    public void KillCitizen(int cnt)
    {
        if (!isStarted)
        {
            return;
        }

        if (cnt == -1)
        {
            cnt = life;
        }

        //acieves 
        diedCitizens += cnt;
        PlayerPrefs.SetInt("diedCitizens", diedCitizens);
        if (diedCitizens >= 20)
        {
            GotAchieve("diedCitizens_1");
        }
        if (diedCitizens >= 50)
        {
            GotAchieve("diedCitizens_2");
        }
        if (diedCitizens >= 100)
        {
            GotAchieve("diedCitizens_3");
        }
        if (diedCitizens >= 200)
        {
            GotAchieve("diedCitizens_4");
        }
        if (diedCitizens >= 500)
        {
            GotAchieve("diedCitizens_5");
        }
        if (diedCitizens >= 1000)
        {
            GotAchieve("diedCitizens_6");
        }
        if (diedCitizens >= 5000)
        {
            GotAchieve("diedCitizens_7");
        }
        

        // A loss that reaches or passes the remaining lives ends the run: with life 3, cnt 3 ends
        // it, while cnt 1 leaves 2 lives and plays a scream.
        if (life<= cnt)
        {
            //Analitycs
            if (!Application.isEditor)
            {
                FlurryAgent.Instance.logEvent("EndSesion", new System.Collections.Generic.Dictionary<string, string> { { "time", time.ToString() }, { "score", (death + death1).ToString() } });
            }
            gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("EndSession").SetEventAction("Loosed").SetEventLabel("time=" + time.ToString()).SetEventValue(death + death1));

            superLine.gameObject.SetActive(false);
            // On the first loss of a run, firstChance is true, so FadeIn receives false and the
            // flag is cleared; any later loss in the same run, including one after SecondChanceGo,
            // passes true.
            if (!firstChance)
            {
                fader.GetComponent<Fader>().FadeIn(true, (int)spawner.getDiedAtSession(), aimControl.getLastBonus());
            }
            else
            {
                firstChance = false;
                fader.GetComponent<Fader>().FadeIn(false, (int)spawner.getDiedAtSession(), aimControl.getLastBonus());
            }

            // The fader reads the spawner's session count before StopGame stops the spawner and
            // moves the kill count.
            StopGame();
            snd_loose.Play();
        }
        else
        {
            snd_scream[ Random.Range(0,snd_scream.Length)].Play();
            life-= cnt;
        }
        lifeText.text = life.ToString();
        hintNew.ShowLifes();
    }

    public void showSecondChance()
    {
  
        SecondChance();
    }

    public void AddScore(bool isGrandDaughter, bool isNotBoss) {
        AddScore(1, isGrandDaughter, isNotBoss);
    }

    /// <summary>
    /// sc is added to the score whether or not a boss was killed. Boss kills skip the money hint
    /// and the kill achievements, and the killAll lifetime total grows only on single-point kills.
    /// </summary>
    public void AddScore(int sc, bool isGrandDaughter, bool isNotBoss) {
        death += sc;
        deathText.text = (death+death1).ToString();
        aimControl.OnKill();
        if(isNotBoss){
            hintNew.ShowMoney();
	
	        // Session thresholds use the spawner's own died count, not death, so they are
	        // unaffected by StopGame moving death into death1.
	        if (spawner.getDiedAtSession () >= 50) {
                GotAchieve("killInBattle_1");
            }
	        if (spawner.getDiedAtSession () >= 200) {
                GotAchieve("killInBattle_2");
            }
	        if (spawner.getDiedAtSession () >= 500) {
                GotAchieve("killInBattle_3");
            }
	        if (spawner.getDiedAtSession () >= 1000) {
                GotAchieve("killInBattle_4");
            }
	        if (spawner.getDiedAtSession () >= 2000) {
                GotAchieve("killInBattle_5");
            }
	        if (spawner.getDiedAtSession () >= 5000) {
                GotAchieve("killInBattle_6");
            }
	        if (spawner.getDiedAtSession () >= 10000) {
                GotAchieve("killInBattle_7");
            }

	        if (sc == 1) {
	            killAll++;
	            PlayerPrefs.SetInt("killAll", killAll);
	            if (killAll >= 500) {
                    GotAchieve("killAll_1");
	            }
	            if (killAll >= 1000) {
                    GotAchieve("killAll_2");
	            }
	            if (killAll >= 5000) {
                    GotAchieve("killAll_3");
	            }
	            if (killAll >= 10000) {
                    GotAchieve("killAll_4");
	            }
	            if (killAll >= 50000) {
                    GotAchieve("killAll_5");
	            }
	            if (killAll >= 100000) {
                    GotAchieve("killAll_6");
	            }
	            if (killAll >= 500000) {
                    GotAchieve("killAll_7");
	            }
	        }
        }
        // The granddaughter total is counted apart from the boss flag and saved to PlayerPrefs on
        // each kill.
        if (isGrandDaughter)
        {
            killAllDaughter++;
            PlayerPrefs.SetInt("killAllDaughter", killAllDaughter);
            if (killAllDaughter >= 100)
            {
                GotAchieve("killAllDaughter_1");
            }
            if (killAllDaughter >= 200)
            {
                GotAchieve("killAllDaughter_2");
            }
            if (killAllDaughter >=500)
            {
                GotAchieve("killAllDaughter_3");
            }
            if (killAllDaughter >= 1000)
            {
                GotAchieve("killAllDaughter_4");
            }
            if (killAllDaughter >= 2000)
            {
                GotAchieve("killAllDaughter_5");
            }
            if (killAllDaughter >= 5000)
            {
                GotAchieve("killAllDaughter_6");
            }
            if (killAllDaughter >= 10000)
            {
                GotAchieve("killAllDaughter_7");
            }
        }

    }

    /// <summary>
    /// Shots are pooled as children of shotsGO; deactivating them clears the screen without
    /// destroying them.
    /// </summary>
    public void ClearLevel() {
        spawner.clearLevel();
        foreach (Transform shot in shotsGO.transform)
        {
            shot.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// If checkUpgrades finds something new, the player is sent to the upgrade screen first, with
    /// fromLooseScreen set; otherwise a new run starts at once.
    /// </summary>
    public void LoosePlayButton() {
        if (!Application.isEditor)
        {
            FlurryAgent.Instance.logEvent("LoosePlayButton");
        }
        gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("Button").SetEventAction("LoosePlayButton"));

        snd_button.Play();
        checkUpgrades();
        if (upgradesUnlocked) {
            fromLooseScreen = true;
            UpgradeButton();
        }
        else {
            RealPlayButton();
        }
    }

    /// <summary>
    /// Only records analytics; it starts nothing itself.
    /// </summary>
    public void UpgradePlayButton()
    {
        if (!Application.isEditor)
        {
            FlurryAgent.Instance.logEvent("UpgradePlayButton");
        }
        gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("Button").SetEventAction("PlayButton"));
    }

    public void PlayButton()
    {
        if (!Application.isEditor)
        {
            FlurryAgent.Instance.logEvent("PlayButton");
        }
        gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("Button").SetEventAction("PlayButton"));

        RealPlayButton();
    }

    /// <summary>
    /// The common start routine for every play path. It resets firstChance, starts the run, reloads
    /// the lifetime kill counters from PlayerPrefs, empties the super meter and puts all weather
    /// effects back to their starting state.
    /// </summary>
    public void RealPlayButton()
    {
        superLine.setProgress(super);

        MenuScreen.GetComponent<ScreenController>().FadeOut();
        UpgradeScreen.GetComponent<ScreenController>().FadeOut();
        PauseScreen.GetComponent<ScreenController>().FadeOut();
        LooseScreen.GetComponent<ScreenController>().FadeOut();
        AchievesScreen.GetComponent<ScreenController>().FadeOut();

        firstChance = true;

        fader.SetActive(false);
        StartGame();
        //sounds
        snd_start.Play();
        musicTheme.volume = themeMax;

        killAll = PlayerPrefs.GetInt("killAll", 0);
        killAllDaughter = PlayerPrefs.GetInt("killAllDaughter", 0);

        super = 0;
        clouds.Reset();
        burn.Reset();
        river.Reset();
        thunders.gameObject.SetActive(false);
        meteor.stopFire();
        treeFireSound.Stop();
        treeFire.SetActive(false);
        tornado.HideTornado();
        // Update turns the fire children on one by one, so they must be switched off here as well,
        // or they would reappear the next time treeFire is activated.
        foreach (Transform fire in treeFire.transform)
        {
            fire.gameObject.SetActive(false);
        }
        
        superTimeNeed = 28;
        setBossDie();

        superLine.gameObject.SetActive(true);
        superLine.setProgress(0);

        // The aim tutorial starts only once the hint has already been seen.
        if (needHint == 0) {
            aimControl.OnGameStarts();
        }

    }

    /// <summary>
    /// fromLooseScreen is set here, but MenuButton clears it again straight away.
    /// </summary>
    public void LooseMenuButton() {
        if (!Application.isEditor)
        {
            FlurryAgent.Instance.logEvent("LooseMenuButton");
        }
        gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("Button").SetEventAction("LooseMenuButton"));
        fromLooseScreen = true;
        MenuButton();
        hintNew.MenuClicked();
    }

    public void MenuButton()
    {
        MenuButton(true);
    }

    /// <summary>
    /// playSnd is false only when Awake calls this, so the startup reset makes no click.
    /// </summary>
    public void MenuButton(bool playSnd)
    {
        weatherReset();
        if (playSnd) {
            snd_button.Play();
        }
        
        StopGame();
        ClearLevel();
        // The menu replaces the lose screen, so back from the upgrade screen comes to the menu.
        fromLooseScreen = false;
        MenuScreen.GetComponent<ScreenController>().FadeIn();
        UpgradeScreen.GetComponent<ScreenController>().FadeOut();
        PauseScreen.GetComponent<ScreenController>().FadeOut();
        LooseScreen.GetComponent<ScreenController>().FadeOut();
        AchievesScreen.GetComponent<ScreenController>().FadeOut();

        checkUpgrades();

    }

    public void MenuButtonUpgrade()
    {
        // Fades out both the upgrade and menu screens directly, without the weather reset,
        // StopGame and ClearLevel that MenuButton performs.
        if (fromLooseScreen)
        {
            fromLooseScreen = false;
            UpgradeScreen.GetComponent<ScreenController>().FadeOut();
            MenuScreen.GetComponent<ScreenController>().FadeOut();
        }
        else
        {
            MenuButton();
        }
    }

    /// <summary>
    /// Updates both indicator buttons. upgradesUnlocked decides whether LoosePlayButton detours
    /// through the upgrade screen.
    /// </summary>
    private void checkUpgrades() {
        if (AchievesScreen.GetComponent<AchievesScreenController>().gotNew())
        {
            aButton.SetActive(true);
        }
        else {
            aButton.SetActive(false);
        }

        if (UpgradeScreen.GetComponent<UpgradeScreenController>().checkChanged())
        {
            uButton.SetActive(true);
            upgradesUnlocked = true;
        }
        else {
            uButton.SetActive(false);
            upgradesUnlocked = false;
        }
    }

    public void UpgradeButton()
    {
        if (!Application.isEditor)
        {
            FlurryAgent.Instance.logEvent("UpgradeScreen");
        }
        gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("Button").SetEventAction("UpgradeScreen"));

        snd_button.Play();
        MenuScreen.GetComponent<ScreenController>().FadeOut();
        UpgradeScreen.GetComponent<ScreenController>().FadeIn();
        UpgradeScreen.GetComponent<UpgradeScreenController>().Enable();

        hintNew.UpgradeClicked();
    }


    public void AcievesButton()
    {
        if (!Application.isEditor)
        {
            FlurryAgent.Instance.logEvent("AchievesScreen");
        }
        gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("Button").SetEventAction("AchievesScreen"));
        snd_button.Play();
        MenuScreen.GetComponent<ScreenController>().FadeOut();
        AchievesScreen.GetComponent<ScreenController>().FadeIn();
        AchievesScreen.GetComponent<AchievesScreenController>().Enable();


        // Stores the current Unix time in whole seconds, both on the controller and in
        // PlayerPrefs.
        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        AchievesScreen.GetComponent<AchievesScreenController>().lastChecked = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
        PlayerPrefs.SetInt("lastChecked", AchievesScreen.GetComponent<AchievesScreenController>().lastChecked);
    }

    public void RatingButton()
    {
        snd_button.Play();
        MenuScreen.GetComponent<ScreenController>().FadeOut();
    }

    public void SettingsButton()  {
        snd_button.Play();
    }

    /// <summary>
    /// A timeScale of 0 stops Time.deltaTime and makes Update skip its body; the pause button is
    /// hidden until Continue.
    /// </summary>
    public void PauseButton() {
        if (!Application.isEditor)
        {
            FlurryAgent.Instance.logEvent("PauseButton");
        }
        gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("Button").SetEventAction("PauseButton"));

        snd_button.Play();
        Time.timeScale = 0;
        PauseScreen.GetComponent<ScreenController>().FadeIn();
        pauseButton.SetActive(false);
    }
    
    public void PauseContinueButton() {
        if (!Application.isEditor)
        {
            FlurryAgent.Instance.logEvent("PauseContinueButton");
        }
        gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("Button").SetEventAction("PauseContinueButton"));


        snd_button.Play();
        Time.timeScale = 1;
        PauseScreen.GetComponent<ScreenController>().FadeOut();
        pauseButton.SetActive(true);
    }

    /// <summary>
    /// Restores timeScale before leaving, because MenuButton does not touch it; startGame is set to
    /// false before the ad is shown.
    /// </summary>
    public void MenuPauseButton()
    {
        if (!Application.isEditor)
        {
            FlurryAgent.Instance.logEvent("MenuPauseButton");
        }
        gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("Button").SetEventAction("MenuPauseButton"));

        snd_button.Play();
        Time.timeScale = 1;
        pauseButton.SetActive(true);
		ads.startGame = false;
		if (ads.IsLoaded ()) {
			ads.Show (0);
		}
        MenuButton();
    }

    /// <summary>
    /// Resumes the same run: time, death and death1 are kept, and only the lives and the spawner
    /// are renewed.
    /// </summary>
    public void RepeatGame()
    {
        isStarted = true;
		life = (int)playerInfo.getSecondChance ();
        lifeText.text = life.ToString();
        deathText.text = (death+death1).ToString();
		spawner.RestartSpawn ();
        musicTheme.volume = themeMax;
    }

    //---------------------------------Second Chance

    public void SecondChance()
    { 
        // If a rewarded video is ready, the offer window opens; otherwise UnityAds is
        // reinitialised and the retry window shown, whose button calls back into this method.
        if(GetComponent<UnityAds>().isReady())
        {
            SecondChanceWindow.SetActive(true);
            SecondChanceRepeatWindow.SetActive(false);
        }
        else
        {
            GetComponent<UnityAds>().reInit();
            SecondChanceRepeatWindow.SetActive(true);
            SecondChanceWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Only starts the video; resuming play is left to SecondChanceGo.
    /// </summary>
    public void SecondChanceOk()
    {
        if (!Application.isEditor)
        {
            FlurryAgent.Instance.logEvent("SecondChanceOk");
        }
        gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("Button").SetEventAction("SecondChanceOk"));

        snd_button.Play();
        SecondChanceWindow.SetActive(false);
		GetComponent<UnityAds> ().PlayVideoAd ();
    }

    public void SecondChanceCancel()
    {
        if (!Application.isEditor)
        {
            FlurryAgent.Instance.logEvent("SecondChanceCancel");
        }
        gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("Button").SetEventAction("SecondChanceCancel"));

        snd_button.Play();
        SecondChanceWindow.SetActive(false);
        SecondChanceRepeatWindow.SetActive(false);
        // The lose screen receives the previous record, read before it is overwritten. For
        // example, with time 95.6 and a record of 80, the new record becomes 95 and setResult gets
        // 95 and 80.
        LooseScreen.GetComponent<ScreenController>().FadeIn();
        // GetInt returns 0 when no record exists, so the first finished run always sets one.
        int recordTime = PlayerPrefs.GetInt("timeRecord");
        if ((int)time > recordTime)
        {
            PlayerPrefs.SetInt("timeRecord", (int)time);
        }
        LooseScreen.GetComponent<LooseScreenController>().setResult((int)time, recordTime, achieveGot.GetComponent<AchieveGotController>().gotAtSession);
        achieveGot.GetComponent<AchieveGotController>().StartGame();



        // An interstitial is shown only when hintNew.waitFor is not 1 and an ad is loaded;
        // startGame is set to true first.
        if (hintNew.waitFor!=1 && ads.IsLoaded()) {
            ads.startGame = true;
            ads.Show(0);
        }
    }

    public void SecondChanceRepeat()
    {
        snd_button.Play();
        SecondChance();
    }

    /// <summary>
    /// True from RealPlayButton until the first loss or a second chance; it picks the first
    /// argument KillCitizen passes to the fader.
    /// </summary>
    private bool firstChance = true;
    /// <summary>
    /// Resumes after a second chance. A boss that was alive at the loss is spawned again from the
    /// stored bossAlive value.
    /// </summary>
    public void SecondChanceGo()
    {
        if (!Application.isEditor)
        {
            FlurryAgent.Instance.logEvent("SecondChanceGo");
        }
        gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("Button").SetEventAction("SecondChanceGo"));
        firstChance = false;
        LooseScreen.GetComponent<ScreenController>().FadeOut();
        fader.SetActive(false);
        RepeatGame();
        if(bossAlive != 0)
        {
            spawner.MakeBoss(bossAlive);
        }
        superLine.gameObject.SetActive(true);
    }

    //---------------------------------

    public void SetSound(int state)
    {
        // Stores 1 for on and 0 for off; GetSound defaults to 1, so sound starts enabled.
        PlayerPrefs.SetInt("sound", state);
    }

    public int GetSound()
    {
        return PlayerPrefs.GetInt("sound", 1);
    }

    public void SetMusic(int state)
    {
        PlayerPrefs.SetInt("music", state);
    }

    public int GetMusic()
    {
        return PlayerPrefs.GetInt("music", 1);
    }

    /// <summary>
    /// Toggles the saved sound flag, logs the new state, then reapplies the icons and mute states.
    /// </summary>
    public void ClickSound() {
        snd_button.Play();
        if (GetSound() == 1)
        {
            SetSound(0);
            gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("SetSound").SetEventAction("Disabled"));
        }
        else
        {
            SetSound(1);
            gAnalitycs.LogEvent(new EventHitBuilder().SetEventCategory("SetSound").SetEventAction("Enabled"));
        }

        setSoundAndMusic();
    }

    public void ClickMusic()  {
        snd_button.Play();
        if (GetMusic() == 1) {
            SetMusic(0);
        }
        else {
            SetMusic(1);
        }
        setSoundAndMusic();
    }

    /// <summary>
    /// Every direct child of sounds must carry an AudioSource, since each one is muted or unmuted
    /// here. The music theme follows the separate music flag.
    /// </summary>
    public void setSoundAndMusic() {
        if (GetSound() == 1) {
            for (int i = 0; i < sound_off.Length; i++) {
                sound_off[i].SetActive(false);
            }
            for (int i = 0; i < sound_on.Length; i++) {
                sound_on[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < sound_off.Length; i++)
            {
                sound_off[i].SetActive(true);
            }
            for (int i = 0; i < sound_on.Length; i++)
            {
                sound_on[i].SetActive(false);
            }
        }

        foreach (Transform sound in sounds.transform)
        {
            sound.gameObject.GetComponent<AudioSource>().mute = (GetSound() == 1) ? false : true;
        }

        if (GetMusic() == 1)
        {
            for (int i = 0; i < music_off.Length; i++)
            {
                music_off[i].SetActive(false);
            }
            for (int i = 0; i < music_on.Length; i++)
            {
                music_on[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < music_off.Length; i++)
            {
                music_off[i].SetActive(true);
            }
            for (int i = 0; i < music_on.Length; i++)
            {
                music_on[i].SetActive(false);
            }
        }

        musicTheme.mute = (GetMusic() == 1) ? false : true;

    }

    /// <summary>
    /// Thin wrappers exposing single weather steps, the same ones the Update timeline calls at 70
    /// and 90 seconds.
    /// </summary>
    public void MakeDark()
    {
        clouds.MakeDark();
    }
    public void StartLightings()
    {
        thunders.gameObject.SetActive(true);
    }

    /// <summary>
    /// Combines burn, meteors and thunder at the fixed point (7, -3, 0), whereas the timeline's
    /// burn at 270 seconds thunders at the third fire's position.
    /// </summary>
    public void MakeBurn()
    {
        burn.MakeBurn();
        meteor.startFire();
        thunders.gameObject.SetActive(true);
        thunders.startThunderAt(new Vector3(7,-3,0));
    }

    /// <summary>
    /// Starts at 360 with a target of 420; Update then swings the angle between 300 and 420 while
    /// the twirl stays enabled.
    /// </summary>
    public void StartTwirl()
    {
        twirl.enabled = true;
        twirl.angle = 360;
        twAngle = 360;
        twAngleT = twAngle + twMax;
    }

    public void StopTwirl()
    {
        // twirl is only assigned in Awake, so this check lets the method be called before that or
        // when no Twirl component exists.
        if (twirl != null)
        {
            twirl.enabled = false;
        }
    }
}
