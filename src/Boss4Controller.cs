/*
 * Runs the fourth boss on the shared lane path and ties a twirl effect on the GameController to
 * its life. Launch calls StartTwirl, and both the killing Hit and OnDisable call StopTwirl. On a
 * random timer the idle GAF clip is swapped for the superBody animator's attack state. isInAction
 * then holds the boss in place until AttackEnds restores the idle clip. Passing minX kills all
 * citizens, and three units later the boss deactivates itself.
 */
using UnityEngine;

public class Boss4Controller : BossController {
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
    /// Must be assigned, since Launch, Hit and OnDisable call into it without a null check.
    /// </summary>
    public GameController gcontroller;
    void FixedUpdate() {
        if (isDied) {
            return;
        }
        if (controller != null && !controller.gameController.isPaused && controller.gameController.dontShowHint) {
            // Launch does not set spawnTimer, so the first attack fires on the first active step;
            // afterwards the integer Random.Range gives 7 to 11 seconds.
            spawnTimer -= Time.fixedDeltaTime;
            if (spawnTimer <= 0) {
                spawnTimer = Random.Range (7, 12);
                idleBody.gameObject.SetActive (false);
                idleBody.stop ();
                superBody.gameObject.SetActive (true);
                superBody.Play ("MushAttackReal");
                isInAction = true;
                sound_super.Play ();
            }
            // A vertical step is taken only while the remaining gap to tY is larger than speedY,
            // so y does not overshoot.
            if (Mathf.Abs (tY - transform.position.y) > Mathf.Abs (speedY)) {
                pos = transform.position + new Vector3 (-speed, speedY, 0);
            } else {
                pos = transform.position + new Vector3 (-speed, 0, 0);
            }
            if (!checkedHint && pos.x < 5) {
                checkedHint = true;
                controller.gameController.checkNeedHint ();
            }
            // Example past -5: at y = -2.3, tY becomes -3 and speedY = -0.7 / 4 * speed = -0.175 *
            // speed.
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
        transform.position = new Vector3(controller.transform.position.x, _y, 0f);
        // Times the climb from -2.45 to -2.3 to end as x reaches leftX; from x = 9 that is 0.15 /
        // 6 * speed per step. The sort order is 1730.
        speedY = (_tY - transform.position.y) / (transform.position.x - leftX) *speed;
        this.health = health;
        startHealth = health;
        setProgress(1f);
        this.controller = controller;
        isDied = false;
        isInAction = false;
        gameObject.SetActive(true);
        var orderInLayer = -(int)Mathf.Round(_tY*10)*10+1500;
        idleBody.settings.spriteLayerValue = orderInLayer;
        idleBody.reload();
        idleBody.play ();
        dieBody.GetComponent<SpriteRenderer> ().sortingOrder = orderInLayer;
        idleBody.gameObject.SetActive (true);
        superBody.gameObject.SetActive (false);
        gcontroller.StartTwirl ();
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
                // The twirl stops before the death sequence; OnDisable stops it again when the
                // object is deactivated.
                gcontroller.StopTwirl();
                setProgress(0f);
                isDied = true;
                superBody.gameObject.SetActive (false);
                idleBody.gameObject.SetActive (false);
                idleBody.stop ();
                dieBody.gameObject.SetActive (true);
                dieBody.Play ("MushDeath");
                controller.gameController.GotAchieve ("bossAchieve_4");
                Die (4000, 4);
            }
        }
    }
    void startSpike() {

    }

    void OnDisable() {
        isDied = true;
        Hide();
        gcontroller.StopTwirl ();
    }

    /// <summary>
    /// The only place here that clears isInAction after an attack; until it runs, the boss does not
    /// move.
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
