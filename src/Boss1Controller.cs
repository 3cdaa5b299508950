/*
 * Drives the first boss. Launch places it at the spawner's x on a fixed low lane and resets
 * health, timers and sprite order. From then on, FixedUpdate moves it left each physics step until
 * Hit drains its health or it passes the spawner's minX. Movement depends on the inherited
 * isInAction flag, which the idle clip's frame triggers and the super clip's stop handler set and
 * clear. On a random timer it swaps to the super clip and starts GenerateRabbits, which spawns a
 * growing burst of rabbits through the spawner. OnDisable marks the boss dead so FixedUpdate
 * stops.
 */
using UnityEngine;
using System.Collections;

public class Boss1Controller : BossController {
    private float speed;
    private float speedY;
    private Vector3 pos;
    /// <summary>
    /// Starts true so FixedUpdate does nothing until Launch clears it; Hit and OnDisable set it
    /// again.
    /// </summary>
    private bool isDied = true;
    public float tY;
    private float health;
    private float startHealth;
    private float leftX = 3f;
    public bool lastPos;
    public bool checkedHint;
    private float spawnTimer;
    /// <summary>
    /// Grows by two before every burst, so the first burst spawns 12 rabbits, the next 14, and so
    /// on; Launch does not reset it.
    /// </summary>
    private int generateCount = 10;
    private bool animStarted;
    public GAF.Core.GAFMovieClip idleBody, superBody;
    public Animator dieBody;
    /// <summary>
    /// The triggers set isInAction at frames 0 and 27 and clear it at frame 10, so during the idle
    /// clip the computed position is applied only from frame 10 until frame 27.
    /// </summary>
    void Start () {
        idleBody.addTrigger(delegate (GAFInternal.Core.GAFBaseClip iclip) {
            isInAction = true;
        }, 0);
        idleBody.addTrigger(delegate (GAFInternal.Core.GAFBaseClip iclip) {
            isInAction = false;
        }, 10);
        idleBody.addTrigger(delegate (GAFInternal.Core.GAFBaseClip iclip) {
            isInAction = true;
        }, 27);
    }

    void FixedUpdate() {
        if (isDied) {
            return;
        }
        if (controller != null && !controller.gameController.isPaused && controller.gameController.dontShowHint) {
            spawnTimer -= Time.fixedDeltaTime;
            if (spawnTimer <= 0) {
                // The integer overload of Random.Range excludes its upper bound, giving 7 to 11
                // seconds between bursts.
                spawnTimer = Random.Range (7, 12);
                animStarted = false;
                generateCount += 2;
                StartCoroutine ("GenerateRabbits");
                idleBody.gameObject.SetActive (false);
                idleBody.stop ();
                superBody.gameObject.SetActive (true);
                superBody.gotoAndPlay (0);
                isInAction = true;
                // On stop it clears isInAction and, unless the boss has died meanwhile, swaps back
                // to the idle clip and resumes it.
                superBody.on_stop_play += delegate (GAFInternal.Core.IGAFMovieClip iclip) {
                    isInAction = false;
                    if (!isDied) {
                        superBody.gameObject.SetActive (false);
                        idleBody.gameObject.SetActive (true);
                        idleBody.play();
                    }
                };
                sound_super.Play ();
            }
            // While the super clip is shown pos is not recomputed, so later steps reuse the last
            // value. A vertical step is taken only while the gap to tY is larger than one step.
            if (!superBody.gameObject.activeSelf) {
                if (Mathf.Abs (tY - transform.position.y) > Mathf.Abs (speedY)) {
                    pos = transform.position + new Vector3 (-speed, speedY, 0);
                } else {
                    pos = transform.position + new Vector3 (-speed, 0, 0);
                }
            }
            if (!checkedHint && pos.x < 5) {
                checkedHint = true;
                controller.gameController.checkNeedHint ();
            }
            // Between leftX and -5 the lane is pinned to tY. Past -5 the target flips to -3 or 3
            // depending on which side of zero the boss is, and speedY closes the gap over 4 units
            // of x travel. Example: at y = -2.35, tY becomes -3 and speedY = -0.65 / 4 * speed =
            // -0.1625 * speed.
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
            if (pos.x < 6) {
                controller.gameController.hintNew.ShowBoss1 (transform);
            }
            if (!isInAction) {
                transform.position = pos;
            }
            if(controller!=null) {
                if (pos.x < controller.minX) {
                    controller.KillAllCitizen();
                    Hide();
                }
                if (pos.x < controller.minX-3) {
                    gameObject.SetActive(false);
                }
            }
        }
    }
    IEnumerator GenerateRabbits() {
        for (int i=0;i<generateCount;i++) {
            controller.generateRabbit ();
            yield return new WaitForSeconds (0.1f);
        }
    }
    public override void Launch(SpawnerController controller, float _y, float _speed, float health, float _tY)
    {
        speed = _speed * 2;
        _y = -2.5f;
        _tY = -2.35f;
        tY = _tY;
        transform.position = new Vector3(controller.transform.position.x, _y, 0f);
        // Times the 0.15 climb from -2.5 to -2.35 so it ends as x reaches leftX. Example: from x =
        // 9, speedY = 0.15 / 6 * speed = 0.025 * speed per step.
        speedY = (_tY - transform.position.y) / (transform.position.x - leftX) *speed;
        this.health = health;
        startHealth = health;
        setProgress(1f);
        this.controller = controller;
        isDied = false;
        gameObject.SetActive(true);
        spawnTimer = Random.Range(12, 15);
        // Mathf.Round(-23.5) gives -24, so the order is 24 * 10 + 1500 = 1740, shared by all three
        // bodies.
        var orderInLayer = -(int)Mathf.Round(_tY*10)*10+1500;
        idleBody.settings.spriteLayerValue = orderInLayer;
        idleBody.reload();
        idleBody.play ();
        dieBody.GetComponent<SpriteRenderer> ().sortingOrder = orderInLayer;
        superBody.settings.spriteLayerValue = orderInLayer;
        superBody.reload();
        superBody.stop ();
        idleBody.gameObject.SetActive (true);
        superBody.gameObject.SetActive (false);
    }
    public override void Hit(float damage)
    {
        health -= damage;
        setProgress (health / startHealth);
        if (health <= 0) {
            if (!isDied) {
                setProgress(0f);
                isDied = true;
                superBody.gameObject.SetActive (false);
                idleBody.gameObject.SetActive (false);
                idleBody.stop ();
                dieBody.Play ("RabbitBossDeath");
                controller.gameController.GotAchieve ("bossAchieve_1");
                Die (200, 1);
            }
        }
    }
    void OnDisable() {
        isDied = true;
        Hide();
    }
}
