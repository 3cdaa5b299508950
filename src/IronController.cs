using UnityEngine;

public class IronController : MonoBehaviour
{
    // Controller of all game events
    public GameController controller;    // Description in GameController

    private float angle;                 // Angle between start and target
    private float distance;              // Distance between start and target
    private float amplitude;              // Hand width of ballist arc
    private float x;                     // Trend variable
    /// <summary>
    /// Starts true so Update does nothing until Shot is called.
    /// </summary>
    private bool isExploded = true;      // Flag. Is true, if Iron is exploded and need to reload
    private float damage;                // Damage, at the center of explosion
    private float damageLow;             // Damage, at the edge of blast irradiation
    private float square;                // Square of blast irradiation
    private float damageReal;            // Damage taken on each Rabbit 
    private Vector3 pos;                 // auxiliary variable

    private Vector3 start;               // Start position of shot
    private Vector3 target;              // Target position of shot
    private Vector3 res;                 // Auxiliary variable, target - start

    private SpriteRenderer sriron;       // Link on SpriteRenderer of Iron

    private GameObject spawner;          // Link on Rabbit`s spawner
    public GameObject bosses;            // Link on bosses_wrapper GameObject of this scene
    public AudioSource snd_explosion;    // Link on explosion audio source
    public AudioSource snd_water;        // Link on water splash audio source
    private bool isMissing;              // Flag. Is true, if shot has missed

    public bool isCrit;                  // Flag. Is true, if critical damage

    private double t;                    // Time for movement
    private double xs;
    private double ys;
    private double v_hor;
    private double v_ver;
    private double t_landing;
    private double s_max;
    private double t_max;

    // Start is called before the first frame update
    void Start()
    {
        sriron = transform.GetChild(0).GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {

        //If pause isn`t pressed
        if (!controller.isPaused && !isExploded)
        {
            if (amplitude > 0)
            {

                t += Time.deltaTime;

                // With zero flight time, dividing by t_landing is avoided and the arc stays at the
                // start.
                if (t_landing > 0)
                {
                    xs = res.x * t / t_landing;
                    ys = res.y * t / t_landing;
                }
                else
                {
                    xs = 0;
                    ys = 0;
                }

                pos.x = (float)xs;
                // Height is the straight line from start to target plus v_ver*t, minus a drop that
                // grows as s_max*t*t/(t_max*t_max).
                pos.y = (float)(ys + v_ver * t - (s_max * t * t) / (t_max * t_max));
                pos.z = 0;
                transform.position = pos + start;
            }

            // Explode sets isExploded, so it runs once per Shot.
            if (t > t_landing)
            {
                Explode();
            }
        }
    }

    // Call script after shot of Angryrabbit
    public void Shot(Vector3 start, Vector3 target, float s_max, Vector3 damage, float airspeed, float square, GameObject spawner, bool isMissing)
    {
        //start transform of Iron
        this.s_max = s_max;
        this.start = new Vector3(start.x, start.y, start.z);
        this.target = new Vector3(target.x, target.y, target.z);
        res = this.target - this.start;
        amplitude = 5 / airspeed;
        this.square = square;
        this.damage = damage.x;
        this.damageLow = damage.y;
        // The damage vector packs centre damage, edge damage and a crit flag; it is a crit only
        // when z is exactly 1.
        isCrit = damage.z == 1 ? true : false;
        this.spawner = spawner;
        this.isMissing = isMissing;

        // Scaled distance. The horizontal part counts as 2/3 and the vertical part as 2, so res =
        // (3, 0) gives a = sqrt(6).
        double a = Mathf.Sqrt((float)(2 * res.x * res.x / 3 + 2 * res.y * res.y));
        t_max = 5 / airspeed;
        // b and g always sum to 2*s_max*s_max. Example: s_max = 5, a = 3 gives root 4, b = 45 and
        // g = 5.
        float b = s_max * s_max + s_max * Mathf.Sqrt((float)(s_max * s_max - a * a));
        float g = s_max * s_max - s_max * Mathf.Sqrt((float)(s_max * s_max - a * a));
        v_hor = Mathf.Sqrt(b) / t_max;
        v_ver = Mathf.Sqrt(g) / t_max;
        // Flight time is the scaled distance a covered at v_hor, so it does not depend on the
        // shot's height.
        t_landing = a / v_hor;

        t = 0;

        isExploded = false;
    }

    public void Explode()
    {

        isExploded = true;
        // The scale equals the blast diameter; the radius used below is square/2.
        transform.localScale = Vector3.one * square;

        if (!isMissing)
        {

            sriron.sortingLayerName = "Irons";
            snd_explosion.Play();

            if (isCrit)
                GetComponent<Animator>().Play("IronCrit");
            else
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                        GetComponent<Animator>().Play("IronExplode");
                        break;
                    case 1:
                        GetComponent<Animator>().Play("IronExplode1");
                        break;
                    case 2:
                        GetComponent<Animator>().Play("IronExplode2");
                        break;
                }

            // Every child of the spawner must have a RabbitController.
            foreach (Transform r in spawner.transform)
            {
                var p = r.position - transform.position;
                if (p.magnitude < square / 2)
                {
                    // Damage falls off linearly from damage at the centre to damageLow at the
                    // radius. Example: square 4, distance 1, damage 10, damageLow 4 gives 1/2*6+4
                    // = 7.
                    damageReal = (square / 2 - (r.position - transform.position).magnitude)
                        / (square / 2) * (damage - damageLow) + damageLow;
                    r.gameObject.GetComponent<RabbitController>().Hit(damageReal);
                }
            }

            // Hit the bosses
            foreach (Transform b in bosses.transform)
            {
                var p = b.position - transform.position;
                if (p.magnitude < square / 2)
                {
                    damageReal = (square / 2 - (b.position - transform.position).magnitude)
                        / (square / 2) * (damage - damageLow) + damageLow;
                    b.gameObject.GetComponent<BossController>().Hit(damageReal);
                }
            }



        }
        else
        {
            sriron.sortingLayerName = "Rabbits";
            snd_water.Play();
            GetComponent<Animator>().Play("IronMiss");
        }
    }

    // Script to hide the iron
    void Hide()
    {
        gameObject.SetActive(false);
    }

    // Reset state and hide when disabled
    void OnDisable()
    {
        // Stops Update from resuming the flight when the object is enabled again.
        isExploded = true;
        Hide();
    }
}
