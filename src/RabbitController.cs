/*
 * Moves a pooled rabbit from right to left toward a target row, keeps its sprites layered by
 * height, and shows damage until it dies. The spawner calls Launch to start a run. FixedUpdate
 * then moves the rabbit each physics step, while Hit, Tornado and doubleSpeed change it from
 * outside. Deaths and escapes report back to the spawner for scoring, lost citizens and the
 * on-screen count. Deactivation goes through OnDisable, which marks the rabbit dead so it stops
 * moving.
 */
using UnityEngine;
using UnityEngine.UI;

public class RabbitController : MonoBehaviour
{
    public Text vn;
    /// <summary>
    /// True until Launch; FixedUpdate ignores a rabbit that has never been launched.
    /// </summary>
    public bool isTemplate = true;
    /// <summary>
    /// Starts true, so a rabbit that is unlaunched or disabled neither moves nor scores.
    /// </summary>
    bool isDied = true;
    /// <summary>
    /// The x at which the rabbit is meant to reach its target row tY.
    /// </summary>
    float leftX = 3;
    float speed;
    float speedY;
    Vector3 pos;
    public float tY;
    SpawnerController controller;
    public AudioSource[] snd_die;
    public AudioSource[] snd_scream;
    public bool lastPos;
    public bool checkedHint;
    float health;
    float startHealth; 
    public bool isDoubled;

    public bool IsAlive()
    {
        return !isDied;
    }

    void FixedUpdate()
    {     
        if(isDied || isTemplate){
			return;
		}

        // Gives about one chance in 5000 per physics step to scream.
        if (Random.Range(0, 5000) == 0)
        {
            snd_scream[Random.Range(0, snd_scream.Length)].Play();
        }

        if (controller != null && !controller.gameController.isPaused && controller.gameController.dontShowHint)
        {
            // While farther from the target row than one vertical step, the rabbit moves
            // diagonally and re-sorts its children so lower rabbits draw in front: y = 1.23 gives
            // order -12.
            if (Mathf.Abs(tY - transform.position.y) > Mathf.Abs(speedY))
            {
                pos = transform.position + new Vector3(-speed, speedY, 0);
                int order = -(int)Mathf.Round(pos.y * 10);
                //set order for all children
                foreach (Transform child in transform)
                {
                    if (child.GetComponent<OrderLayer>() != null)
                    {
                        child.GetComponent<OrderLayer>().SetOrder(order);
                    }
                    else
                    {
                        foreach (Transform child2 in child.transform)
                        {
                            if (child2.GetComponent<OrderLayer>() != null)
                            {
                                child2.GetComponent<OrderLayer>().SetOrder(order);
                            }
                        }
                    }
                }
            }
            else
            {
                pos = transform.position + new Vector3(-speed, 0, 0);
            }
                //hint or not
                if (pos.x < 5)
                {
                    controller.gameController.hintNew.RabbitHint(transform);
                }
                if (!checkedHint && pos.x < 4)
                {
                    checkedHint = true;
                    controller.gameController.checkNeedHint();
                }


				//is screen middle ?
				if ( pos.x < leftX && pos.x >= -5){
					// Between leftX and -5 the rabbit runs level on its target row.
					pos.y = tY;
                }
				else if( pos.x < -5 ){
					if(transform.position.y <= 0){
						tY = -3;
					}
					if(transform.position.y > 0){
						tY = 3;
					}
					// Past -5 it heads for row 3 or -3 on its own side: y = 1 with speed 0.04
					// gives speedY = (3 - 1) / 4 * 0.04 = 0.02 per step.
					speedY = (tY - transform.position.y) / 4 * speed;
				}
					
				
				transform.position = pos;
				
				if(controller != null)
				{
					// Reaching minX costs a citizen; Hide deactivates the rabbit, so this runs
					// once per rabbit.
					if(pos.x < controller.minX){
						controller.KillCitizen();
						Hide();
					}
					if(pos.x < controller.minX-3)
					{
						gameObject.SetActive(false);
					}
				}
        }
    }


    /// <summary>
    /// Prepares a pooled rabbit for a run. It doubles the speed, sets speedY so the rabbit reaches
    /// tY at x = leftX, and resets damage sprites, colour and draw order. With x 10, y 0, tY 1 and
    /// speed 0.034, speedY is 1 / 7 * 0.034, about 0.0049. Leaf children must carry OrderLayer and
    /// SpriteRenderer, because they are used without a null check.
    /// </summary>
    public void Launch(SpawnerController controller, float _speed, float health, float _tY)
    {
        speed = _speed * 2;
        // A _speed of 0.017 plays the animation at about 2.43 times its normal rate.
        GetComponent<Animator>().speed = _speed / 0.007f;
        tY = _tY;
        speedY = (_tY - transform.position.y) / (transform.position.x - leftX) * speed;
        this.health = health;
        this.startHealth = health;
        this.controller = controller;
        isTemplate = false;
        GetComponent<Animator>().Play("RabbitIdle");
        isDied = false;
        isDoubled = false;
        int order = -(int)Mathf.Round((_tY) * 10);

        //set order for all children
        foreach (Transform child in transform)
        {
            if (child.childCount == 0)
            {
                child.GetComponent<OrderLayer>().SetLife(0);
                child.GetComponent<OrderLayer>().SetOrder(order);
                child.GetComponent<SpriteRenderer>().color = Color.white;
            }
            else
            {
                foreach (Transform child2 in child.transform)
                {
                    if (child2.GetComponent<OrderLayer>() != null)
                    {
                        child2.GetComponent<OrderLayer>().SetLife(0);
                        child2.GetComponent<OrderLayer>().SetOrder(order);
                        child2.GetComponent<SpriteRenderer>().color = Color.white;
                    }
                }
            }
        }
    }

    public void Hit(float damage)
    {
        Hit(damage, false);
    }

    /// <summary>
    /// Death is reported once, guarded by isDied. A hit the rabbit survives shows the share of
    /// health lost: start 3 and health 1 give about 0.67, the third of four damage sprites.
    /// </summary>
    public void Hit(float damage, bool isGrandDaughter)
    {
        health-= damage;
        if(health <= 0){
            if (!isDied)
            {
                isDied = true;
                Die(isGrandDaughter);
            }
        }
        else
        {
            foreach (Transform child in transform)
            {
                if (child.childCount == 0)
                {
                    child.GetComponent<OrderLayer>().SetLife((startHealth - health) / startHealth);
                }
                else
                {
                    foreach (Transform child2 in child.transform)
                    {
                        if (child2.GetComponent<OrderLayer>() != null)
                        {
                            child2.GetComponent<OrderLayer>().SetLife((startHealth - health) / startHealth);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scoring through the spawner counts a kill and may raise difficulty; this method does not
    /// deactivate the rabbit.
    /// </summary>
    public void Die(bool isGrandDaughter)
    {
        isDied = true;
        snd_die[Random.Range(0, snd_die.Length)].Play();
        controller.AddScore(isGrandDaughter);
        GetComponent<Animator>().Play("RabbitDeath");
    }

    public void Hide()
    {
        // The count drops only once the object is inactive, in the call from OnDisable, so a Hide
        // that deactivates it counts once.
        if (controller != null && !gameObject.activeSelf)
        {
            controller.removeFromScreen();
        }
        gameObject.SetActive(false);
    }

    public bool IsDoubled()
    {
        // Returns true only for a living rabbit whose speed has not yet been doubled.
        return IsAlive() && !isDoubled;
    }

    /// <summary>
    /// Recomputes speedY from the current position so the faster rabbit still reaches tY by leftX,
    /// and tints it green.
    /// </summary>
    public void doubleSpeed(){
		isDoubled = true;
        speed = speed*2;
        // speed carries Launch's factor of two, so the animation plays at twice its launch rate.
        GetComponent<Animator>().speed = speed / 0.014f;
		speedY = (tY - transform.position.y) / (transform.position.x - leftX) * speed;
        //set color for all children
        foreach (Transform child in transform)
        {
            if (child.childCount == 0)
            {
                child.GetComponent<SpriteRenderer>().color = new Color(0.5f, 1, 0.5f);
            }
            else
            {
                foreach (Transform child2 in child.transform)
                {
                    if (child2.GetComponent<OrderLayer>() != null)
                    {
                        child2.GetComponent<SpriteRenderer>().color = new Color(0.5f, 1, 0.5f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marking the rabbit dead before Hide stops its movement and keeps Tornado or a lethal Hit
    /// from scoring it again while it sits in the pool.
    /// </summary>
    void OnDisable()
    {
		isDied = true;
        Hide();
    }

    /// <summary>
    /// Scores a living rabbit without a death sound and plays the flight animation instead.
    /// </summary>
    public void Tornado()
    {
        if (isDied == false)
        {
            isDied = true;
            controller.AddScore(false);
            GetComponent<Animator>().Play("RabbitFlight");
        }
    }
}
