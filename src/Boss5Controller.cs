/*
 * Runs the fifth boss in three phases tracked by phase. Launch puts it at x = 0, y = -10. Phase 1
 * rises straight up toward -5.3, phase 2 jumps right and up to the -2.3 lane, and phase 3 uses the
 * shared lane walk plus a timed attack. The attack hits the closest living rabbit found by
 * findClosestRabbit for 100 and heals the boss by 50, capped at its starting health. It also holds
 * movement through isInAction until AttackEnds restores the idle clip. Hit works in every phase.
 */
using UnityEngine;

public class Boss5Controller : BossController {
    private float speed;
    private float speedY;
    private Vector3 pos;
    private bool isDied = true;
    private float tY;
    private float health;
    private float startHealth;
    private float leftX = 3f;
    public bool lastPos;
    public bool checkedHint;
    private RabbitController spikeRabbit;
    public GAF.Core.GAFMovieClip idleBody;
    public Animator dieBody, superBody;
    private float spawnTimer;
    /// <summary>
    /// 1 while rising, 2 while jumping to the lane, 3 while walking and attacking; Launch sets it
    /// to 1.
    /// </summary>
    private int phase;
    public GameController gcontroller;
    public GameObject spawner;
    private GameObject rabbit;

    /// <summary>
    /// Scans the spawner's children in order, skipping inactive or dead rabbits, and keeps the
    /// index of the nearest one closer than 100 units. That index is passed to GetChild, so it
    /// relies on foreach visiting children in index order. Returns false and leaves rabbit
    /// unchanged when none qualifies.
    /// </summary>
    private bool findClosestRabbit() {
        float minDist = 100;
        int counter = 0;
        int added = -1;
        foreach(Transform t in spawner.transform) {
            if (t.gameObject.activeSelf && t.GetComponent<RabbitController> ().IsAlive()) {
                var dist = transform.position - t.transform.position;
                if (dist.magnitude < minDist) {
                    minDist = dist.magnitude;
                    added = counter;
                }
            }
            counter++;
        }
        if (added>=0) {
            rabbit = spawner.transform.GetChild(added).gameObject;
            return true;
        }
        return false;
    }

    void FixedUpdate() {
        if (isDied) {
            return;
        }
        if (controller != null && !controller.gameController.isPaused && controller.gameController.dontShowHint) {
            // Timer, steering and minX rules in this phase match the other bosses; the minX checks
            // run only here.
            if (phase == 3) {
                spawnTimer -= Time.fixedDeltaTime;
                if (spawnTimer <= 0) {
                    spawnTimer = Random.Range (7, 12);
                    if (findClosestRabbit ()) {
                        rabbit.GetComponent<RabbitController> ().Hit (100f);
                    }
                    idleBody.gameObject.SetActive (false);
                    idleBody.stop ();
                    superBody.gameObject.SetActive (true);
                    superBody.Play ("KrakenAttack");
                    // The heal is capped at startHealth: 280 of 300 becomes 300, not 330; the bar
                    // is then refreshed and shown.
                    health = Mathf.Min (health + 50f, startHealth);
                    setProgress (health / startHealth);
                    showProgress ();
                    superBody.GetComponent<Animator> ().Play ("KarkenAttack");
                    isInAction = true;
                    sound_super.Play ();
                }
                if (Mathf.Abs (tY - transform.position.y) > Mathf.Abs (speedY)) {
                    pos = transform.position + new Vector3 (-speed, speedY, 0);
                } else {
                    pos = transform.position + new Vector3 (-speed, 0, 0);
                }
                if (!checkedHint && pos.x < 5) {
                    checkedHint = true;
                    controller.gameController.checkNeedHint ();
                }
                if (pos.x < leftX && pos.x >= -5f) {
                    pos.y = tY;
                } else if (pos.x < -5f) {
                    if (transform.position.y <= 0f) {
                        tY = -3f;
                    }
                    if (transform.position.y > 0f) {
                        tY = 3f;
                    }
                    speedY = (tY - transform.position.y) / 4f * speed;
                }
                if (!isInAction) {
                    transform.position = pos;
                }
                if (controller != null) {
                    if (pos.x < controller.minX) {
                        controller.KillAllCitizen ();
                        Hide ();
                    }
                    if (pos.x < controller.minX - 3) {
                        gameObject.SetActive (false);
                    }
                }
            } else if (phase == 1) {
                if (Mathf.Abs (tY - transform.position.y) > speedY) {
                    pos = transform.position + new Vector3 (0, speedY, 0);
                } else {
                    // Once within one step of -5.3, the target becomes -2.3 and speedY is the
                    // remaining gap times four times speed. From y = -5.3 that is 3 * 4 * speed =
                    // 12 * speed per step.
                    phase = 2;
                    tY = -2.3f;
                    idleBody.GetComponent<Animator> ().Play ("KrakenJump");
                    speedY = (tY - transform.position.y) * speed*4f;
                }
                if (!isInAction) {
                    transform.position = pos;
                }

            } else if (phase == 2) {
                if (Mathf.Abs (tY - transform.position.y) > speedY) {
                    // Moves right by 20 times speed each step while rising, until within one step
                    // of the lane; then phase 3 starts.
                    pos = transform.position + new Vector3 (speed*20f, speedY, 0);
                } else {
                    phase = 3;
                }
                if (!isInAction) {
                    transform.position = pos;
                }
            }

        }
    }
    public void AttackEnds () {
        isInAction = false;
        if (!isDied) {
            superBody.gameObject.SetActive (false);
            idleBody.gameObject.SetActive (true);
            idleBody.play();
        }
    }
    public override void Launch(SpawnerController controller, float _y, float _speed, float health, float _tY)
    {
        speed = _speed * 2;
        _y = -10f;
        _tY = -5.3f;
        tY = _tY;
        phase = 1;
        transform.position = new Vector3(0f, _y, 0f);
        // Splits the 4.7 rise into tenths: speedY = 4.7 / 10 * speed = 0.47 * speed per step.
        speedY = (_tY - transform.position.y) / (10f) * speed;
        this.health = health;
        startHealth = health;
        setProgress(1f);
        this.controller = controller;
        isDied = false;
        isInAction = false;
        gameObject.SetActive(true);
        // Uses a base of 1001 instead of 1500: Mathf.Round(-53) gives -53, so 53 * 10 + 1001 =
        // 1531.
        var orderInLayer = -(int)Mathf.Round(_tY*10)*10+1001;
        idleBody.settings.spriteLayerValue = orderInLayer;
        idleBody.reload();
        idleBody.play ();
        dieBody.GetComponent<SpriteRenderer> ().sortingOrder = orderInLayer;
        idleBody.gameObject.SetActive (true);
        superBody.gameObject.SetActive (false);
        // Kept hidden until Hit activates it on death.
        dieBody.gameObject.SetActive(false);
    }
    public override void Hit(float damage)
    {
        if (isDied) {
            return;
        }
        health -= damage;
        setProgress (health / startHealth);
        if (health <= 0) {
            if (!isDied) {
                setProgress(0f);
                isDied = true;
                superBody.gameObject.SetActive (false);
                idleBody.gameObject.SetActive (false);
                idleBody.stop ();
                dieBody.gameObject.SetActive (true);
                dieBody.Play ("KrakenDeath");
                controller.gameController.GotAchieve ("bossAchieve_5");
                Die (5000, 5);
            }
        }
    }
    void startSpike() {

    }

    void OnDisable() {
        isDied = true;
        Hide();
    }
}
