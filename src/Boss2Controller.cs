/*
 * Runs the second boss along the same lane path as the first. Launch sets the fixed lane, health
 * and sort order. FixedUpdate then moves it left every physics step without checking isInAction,
 * until it passes the spawner's minX. Each non-fatal Hit calls startSpike, which speeds up nearby
 * doubled rabbits and plays the super clip if it is not already showing. The killing hit plays the
 * death animator and reports the achievement. OnDisable marks the boss dead so neither FixedUpdate
 * nor Hit acts again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Boss2Controller : BossController {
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
    public GAF.Core.GAFMovieClip idleBody, superBody;
    public Animator smoke, dieBody;
    void FixedUpdate() {
        if (isDied) {
            return;
        }
        if (controller != null && !controller.gameController.isPaused && controller.gameController.dontShowHint) {
                // A vertical step is taken only while the remaining gap to tY is larger than
                // speedY, so y does not overshoot the lane.
                if (Mathf.Abs (tY - transform.position.y) > Mathf.Abs (speedY)) {
                    pos = transform.position + new Vector3 (-speed, speedY, 0);
                } else {
                    pos = transform.position + new Vector3 (-speed, 0, 0);
                }
            if (!checkedHint && pos.x < 5) {
                checkedHint = true;
                controller.gameController.checkNeedHint ();
            }
                // Pinned to tY between leftX and -5; past -5 the target becomes -3 or 3 by the
                // sign of y, and speedY closes the gap over 4 units of x.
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
                // Applied on every step, including while the super clip plays.
                transform.position = pos;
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
    public override void Launch(SpawnerController controller, float _y, float _speed, float health, float _tY)
    {
        speed = _speed * 2;
        _y = -2.45f;
        _tY = -2.3f;
        tY = _tY;
        transform.position = new Vector3(controller.transform.position.x, _y, 0f);
        // Spreads the 0.15 climb from -2.45 to -2.3 over the run from the spawner's x to leftX.
        // The sort order below works out to 23 * 10 + 1500 = 1730.
        speedY = (_tY - transform.position.y) / (transform.position.x - leftX) *speed;
        this.health = health;
        startHealth = health;
        setProgress(1f);
        this.controller = controller;
        isDied = false;
        gameObject.SetActive(true);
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
        // Hits after death change neither health nor the progress bar.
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
                dieBody.Play ("HedgehodDead");
                controller.gameController.GotAchieve ("bossAchieve_2");
                Die (2000, 2);
            }
        } else {
            // Only hits that leave health above zero trigger the spike reaction.
            startSpike ();
        }
    }
    void startSpike() {
        sound_super.Play ();
        List<int> toRes = new List<int> ();
        int i = 0;
        // Every child of the spawner must carry a RabbitController, since GetComponent is used on
        // each without a check. Doubled rabbits closer than 3 units to the boss get doubleSpeed.
        foreach(Transform u in controller.transform) {
            if (u.GetComponent<RabbitController> ().IsDoubled ()) {
                var distV = u.transform.position - transform.position;
                if (distV.magnitude < 3) {
                    u.GetComponent<RabbitController> ().doubleSpeed ();
                }
                toRes.Add(i);
            }
            i++;
        }
        // If the super clip is already showing, a new hit only repeats the sound and the rabbit
        // check. Otherwise idle is swapped out and the smoke animator plays its shot state.
        if (!superBody.gameObject.activeSelf) {
            idleBody.gameObject.SetActive (false);
            smoke.Play ("HedgShot");
            idleBody.stop ();
            superBody.gameObject.SetActive (true);
            superBody.gotoAndPlay (0);
            isInAction = true;
            // On stop it clears isInAction and returns to the idle clip unless the boss has died.
            superBody.on_stop_play += delegate (GAFInternal.Core.IGAFMovieClip iclip) {
                isInAction = false;
                if (!isDied) {
                    superBody.gameObject.SetActive (false);
                    idleBody.gameObject.SetActive (true);
                    idleBody.play();
                }
            };
        }
    }

    void OnDisable() {
        isDied = true;
        Hide();
    }
}
