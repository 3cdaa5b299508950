/*
 * Keeps a pool of 50 rabbits, launches them at random intervals while the game runs, and raises
 * their speed and spawn rate as kills mount. StartSpawn clears the field, resets the counters and
 * applies the first difficulty level; FixedUpdate then calls generateRabbit on a timer. Rabbits
 * report back through AddScore, KillCitizen and removeFromScreen, and AddScore feeds diedCount
 * into getDiedLevel and upgradeRabbits. MakeBoss launches one of five bosses for set argument
 * values, and the setters store tuning values in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SpawnerController : MonoBehaviour {

	public GameObject[] rabbit;
	List<GameObject> rabbits;
    public GameObject bossesGO;
	public float maxInterval;
	public float maxAtScreen;
    public float rabbitSpeed;
    public float rabbitHealth;
	public GameObject[] bosses;
	public Transform[] spawnPositions;
	public float spawnHeight = 3;
	bool needSpawn = false;
	float curInterval;
	/// <summary>
	/// Counts the rabbits launched and not yet removed; it never goes below zero.
	/// </summary>
	int atScreen = 0;
	long spawned;
	/// <summary>
	/// Kills counted this session; this count drives the difficulty level.
	/// </summary>
	long diedCount;
    public GameController gameController;
	public int minX = -12;
	public bool upgradeRabbitsFlag = true;

    /// <summary>
    /// The last level applied by upgradeRabbits; -1 makes the first call apply level 0.
    /// </summary>
    int diedLevel;

void Start () {
        gameController = Camera.main.GetComponent<GameController>();
		maxAtScreen = 0;
		rabbitHealth = 3;
		maxInterval = 1;
		rabbits = new List<GameObject>();
		// Creates random rabbit prefabs under this spawner in advance and leaves them inactive, so
		// spawning only reuses objects.
		for (int i = 0; i < 50; i++) {
            rabbits.Add(Instantiate(rabbit[ Random.Range(0,rabbit.Length) ]));
            rabbits[i].transform.SetParent(this.transform);
			rabbits[i].SetActive(false);
		}
	}
	
    public void setMaxInterval(float value)
    {
        maxInterval = value;
        PlayerPrefs.SetFloat("maxInterval", value);
    }

    public void setMaxAtScreen(float value)
    {
        maxAtScreen = value;
        PlayerPrefs.SetFloat("maxAtScreen", value);
    }

    public void setRabbitSpeed(float value)
    {
        rabbitSpeed = value;
        PlayerPrefs.SetFloat("rabbitSpeed", value);
    }

    public void setRabbitHealth(float value)
    {
        rabbitHealth = value;
        PlayerPrefs.SetFloat("rabbitHealth", value);
    }

    void FixedUpdate(){
		if(!gameController.isPaused && gameController.dontShowHint && needSpawn){
			// The next rabbit comes after a random wait between zero and maxInterval seconds.
			if (curInterval <= 0 )
            {
                generateRabbit();
                curInterval = Random.Range(0, maxInterval);
            } else {
				curInterval -= Time.fixedDeltaTime;
			}
        }
	}

	public void StartSpawn()
    {
        // Clearing first triggers OnDisable in each rabbit, which lowers atScreen; the counters
        // are reset only after that.
        clearLevel();
		curInterval =  0;
		atScreen = 0;
		needSpawn = true;
		spawned = 0;
		diedCount = 0;
        diedLevel = -1;
        upgradeRabbits();
    }

	public void RestartSpawn()
	{
		needSpawn = true;
	}
    
	public void StopSpawn()
	{
		needSpawn = false;
	}

	public void generateRabbit(){
		// With spawnHeight 3, the target row lies from 1.4 below to 1.5 above the spawner.
		float r = Random.Range(-(spawnHeight/2)+0.1f,spawnHeight/2) + transform.position.y;
		Vector3 startPos = spawnPositions[ Random.Range(0,spawnPositions.Length) ].position;
        
		int rabbit = -1;
		// Reuses the first inactive rabbit; if all 50 are active, the spawn is skipped.
		for( int i=0; i<rabbits.Count; i++){
			if(!rabbits[i].activeSelf){
				rabbit = i;
				break;
			}
		}
		if(rabbit == -1){
			return;
		}
		
		rabbits[rabbit].SetActive(true);
        // The rabbit starts at the spawner's x and the height of a random spawn point, then walks
        // toward row r.
        rabbits[rabbit].transform.position = new Vector3(transform.position.x, startPos.y, 0);
		rabbits[rabbit].GetComponent<RabbitController>().Launch(this, rabbitSpeed, rabbitHealth, r);
		atScreen ++;
		spawned ++;
	}

	public void removeFromScreen()
	{
		if(atScreen > 0)
		{
			atScreen --;
		}
	}

	public void KillCitizen()
	{
		gameController.KillCitizen();
	}

	public void KillAllCitizen()
	{
		gameController.KillAllCitizen();
	}
	
	public long getDiedAtSession(){
		return diedCount;
	}

	/// <summary>
	/// A single coin counts a kill and may raise difficulty. Other amounts add that many scores
	/// flagged false without counting kills, and zero does nothing.
	/// </summary>
	public void AddScore(bool isGrandDaughter, int coins){
		if(coins == 1){
			diedCount += coins;
			gameController.AddScore(isGrandDaughter, true);
            upgradeRabbits();
		}else{
			for(int i=0; i<coins; i++){
				gameController.AddScore(isGrandDaughter, false);
			}
		}
	}

	public void AddScore(bool isGrandDaughter)
	{
		AddScore(isGrandDaughter, 1);
	}

	/// <summary>
	/// Only 50, 180, 310, 440 and 570 launch a boss, bosses[0] to bosses[4], and each gets a fourth
	/// argument 100 higher than the one before.
	/// </summary>
	public void MakeBoss(int i)
	{
        if (i == 50)
        {
            gameController.setBossAlive(i);
            float r = Random.Range(-(spawnHeight/2)+0.1f,spawnHeight/2-0.1f) + transform.position.y;
            Vector3 startPos = spawnPositions[ Random.Range(0,spawnPositions.Length) ].position;
            bosses[0].GetComponent<BossController>().Launch(this, startPos.y, 0.01f, 100, r);
        } else  if(i == 180) {
            gameController.setBossAlive(i);
            float r = Random.Range(-(spawnHeight/2)+0.1f,spawnHeight/2-0.1f) + transform.position.y;
            Vector3 startPos = spawnPositions[ Random.Range(0,spawnPositions.Length) ].position;
            bosses[1].GetComponent<BossController>().Launch(this, startPos.y, 0.01f, 200, r);
        } else  if(i == 310) {
            gameController.setBossAlive(i);
            float r = Random.Range(-(spawnHeight/2)+0.1f,spawnHeight/2-0.1f) + transform.position.y;
            Vector3 startPos = spawnPositions[ Random.Range(0,spawnPositions.Length) ].position;
            bosses[2].GetComponent<BossController>().Launch(this, startPos.y, 0.01f, 300, r);
        } else  if(i == 440) {
            gameController.setBossAlive(i);
            float r = Random.Range(-(spawnHeight/2)+0.1f,spawnHeight/2-0.1f) + transform.position.y;
            Vector3 startPos = spawnPositions[ Random.Range(0,spawnPositions.Length) ].position;
            bosses[3].GetComponent<BossController>().Launch(this, startPos.y, 0.01f, 400, r);
        } else  if(i == 570) {
            gameController.setBossAlive(i);
            float r = Random.Range(-(spawnHeight/2)+0.1f,spawnHeight/2-0.1f) + transform.position.y;
            Vector3 startPos = spawnPositions[ Random.Range(0,spawnPositions.Length) ].position;
            bosses[4].GetComponent<BossController>().Launch(this, startPos.y, 0.01f, 500, r);
        }
	}

    /// <summary>
    /// Applies at most one step per call when the level rises. Level 0 sets the base values; each
    /// later level cuts maxInterval by 15% and raises rabbitSpeed by 10%, rounded up to
    /// thousandths, so 1.105 becomes 0.94 and 0.017 becomes 0.019.
    /// </summary>
    void upgradeRabbits() {
        if (!upgradeRabbitsFlag)
        {
            return;
        }
        // изменяем характеристики кроликов в зависимости от уровня
        if (getDiedLevel() > diedLevel)
        {
            diedLevel = getDiedLevel();
            if (diedLevel == 0)
            {
                maxInterval = 1.105f;
                rabbitSpeed = 0.017f;
            }
            else {
                maxInterval = Mathf.Ceil(maxInterval * 850)/1000f;
                rabbitSpeed = Mathf.Ceil(rabbitSpeed * 1100)/1000f;
            }
        }
    }

    /// <summary>
    /// Grows a threshold i, starting at 50 and then rising by 20% or 30% with rounding, and counts
    /// how often diedCount exceeds i plus the previous threshold. Traced: up to 50 kills is level
    /// 0, 51 to 120 is level 1, 121 to 132 level 2, 133 to 158 level 3, and 159 to 198 level 4.
    /// </summary>
    int getDiedLevel()
    {
        int i = 0;
        int prev = 0;
        int level = 0;
        while (true)
        {
            if (i >= 1192)
            {
                prev = i;
                i =  (int)(i * 1.2f);
            }
            else if (i >= 86)
            {
                prev = i;
                i = (int)Mathf.Round(i * 1.3f);
            }
            else if (i > 0)
            {
                prev = i;
                i = (int)Mathf.Round(i * 1.2f);
            }
            else
            {
                prev = 0;
                i = 50;
            }
            if (diedCount <= i + prev)
            {
                break;
            }
            level++;
        }

        return level;
    }
	
	/// <summary>
	/// Deactivates every child of this spawner and of bossesGO, which returns all pooled rabbits to
	/// the pool.
	/// </summary>
	public void clearLevel()
	{
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(false);
		}
        foreach (Transform child in bossesGO.transform)
        {
            child.gameObject.SetActive(false);
        }
	}
}
