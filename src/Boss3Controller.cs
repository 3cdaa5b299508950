/*
 * Runs the third boss on the shared lane path, with an attack on a random timer. The attack swaps
 * the idle GAF clip for the superBody animator, calls Hypnose on the daughter, and scales the
 * laser to reach her from the eye. During the attack isInAction keeps the boss in place until
 * AttackEnds clears it and restores the idle clip. Hit drains health, and on the killing hit it
 * plays the death animator and reports the achievement once.
 */
using UnityEngine;

public class Boss3Controller : BossController {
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
    public GrandDaughterController daughter;
    public Transform eye, laser;
    void FixedUpdate() {
        if (isDied) {
            return;
        }
        if (controller != null && !controller.gameController.isPaused && controller.gameController.dontShowHint) {
            // Launch never sets spawnTimer, so after the first launch it is zero and the first
            // active step attacks at once. Later intervals are 7 to 11 whole seconds.
            spawnTimer -= Time.fixedDeltaTime;
            if (spawnTimer <= 0) {
                spawnTimer = Random.Range (7, 12);
                idleBody.gameObject.SetActive (false);
                idleBody.stop ();
                superBody.gameObject.SetActive (true);
                superBody.Play ("RacDeath");
                isInAction = true;
                daughter.Hypnose ();
                var dist = daughter.transform.position - eye.position;
                // Scale is the eye-to-daughter distance over 8 on every axis; for example, 4 units
                // gives 0.5.
                laser.localScale = Vector3.one * dist.magnitude / 8;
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
            // Same lane rules as the other bosses: pinned to tY between leftX and -5, then steered
            // to -3 or 3 over 4 units of x.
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
        // Starts one unit right of the spawner; the 0.15 climb is spread over the run to leftX,
        // and the sort order below comes out as 1730.
        transform.position = new Vector3(controller.transform.position.x + 1f, _y, 0f);
        speedY = (_tY - transform.position.y) / (transform.position.x - leftX) *speed;
        this.health = health;
        startHealth = health;
        setProgress(1f);
        this.controller = controller;
        isDied = false;
        // Cleared here because a value left true from an earlier run would stop FixedUpdate from
        // ever applying a position.
        isInAction = false;
        gameObject.SetActive(true);
        var orderInLayer = -(int)Mathf.Round(_tY*10)*10+1500;
        idleBody.settings.spriteLayerValue = orderInLayer;
        idleBody.reload();
        idleBody.play ();
        dieBody.GetComponent<SpriteRenderer> ().sortingOrder = orderInLayer;
        idleBody.gameObject.SetActive (true);
        superBody.gameObject.SetActive (false);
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
                dieBody.Play ("RacoonDie");
                controller.gameController.GotAchieve ("bossAchieve_3");
                Die (2500, 3);
            }
        }
    }
    void startSpike() {

    }

    void OnDisable() {
        isDied = true;
        Hide();
    }

    /// <summary>
    /// The only code here that clears isInAction after an attack; until something calls it, the
    /// boss stays where it is.
    /// </summary>
    public void AttackEnds () {
        isInAction = false;
        if (!isDied) {
            superBody.gameObject.SetActive (false);
            idleBody.gameObject.SetActive (true);
            idleBody.play();
        }
    }
}
