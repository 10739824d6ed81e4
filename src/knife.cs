/*
 * Controls one thrown knife from spawn to removal. Start picks the sprite for
 * GameManager.selectedknife and slides the knife into place, and the shoot event then moves it
 * upward in fixed steps until a trigger stops it. Hitting a Fruit-tagged collider sticks the knife
 * there and scores a point. A Diamond is collected while the knife keeps flying, and anything else
 * ends the game, bouncing the knife away before the game-over handling two seconds later. On level
 * completion, every knife still listening is flung off and destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class knife : MonoBehaviour
{

    public Sprite[] allknifes;
    public Collider2D originalcollider;
    public Collider2D hitcollider;
    Transform angletogo;
    bool flying;
    bool shot;
    bool hit;

    public GameObject[] hitParticles;

    public SpriteRenderer SpriteRend;

    private static knife instance;

    public static knife Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<knife>();
            }

            return instance;
        }
    }
    // Start is called before the first frame update
    void Start()
    {

        SpriteRend.sprite = allknifes[GameManager.selectedknife];

        iTween.MoveTo(gameObject, iTween.Hash("y", -3.8f, "time", .1f, "delay", 0f, "easeType", "easeInOutQuad"));
        flying = true;
        shot = false;
        hit = false;
    }


    private void UpdateSize(float size)
    {

    }

    void Update()
    {

    }

    private void OnEnable()
    {
        EventsManager.OnTheKnifeShoot += ShootKnife;
        EventsManager.OnTheLevelCompletion += addforcerandom;
    }

    private void OnDisable()
    {
        EventsManager.OnTheKnifeShoot -= ShootKnife;
        EventsManager.OnTheLevelCompletion -= addforcerandom;
    }

    public void ShootKnife()
    {
        // Every enabled knife receives the shoot event, but knives that have already fired have
        // shot set, so only the waiting knife responds.
        if (!shot)
        {
            GetComponent<AudioSource>().enabled = true;
            StartCoroutine(Shoot());
            originalcollider.enabled = true;
            hitcollider.enabled = false;
            shot = true;
        }
    }



    /// <summary>
    /// Each pass moves 0.7 units along the knife's up axis, waits one physics step and starts a
    /// fresh copy of itself; clearing flying ends the chain. At a 0.02 s fixed step this is 35
    /// units per second.
    /// </summary>
    IEnumerator Shoot()
    {
        if (flying)
        {
            transform.Translate(0, 0.7f, 0);
            yield return new WaitForFixedUpdate();
            StartCoroutine(Shoot());

        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Diamond")
        {
            GameManager.diamond++;
            coll.gameObject.GetComponent<Diamond>().addforcerandom();
            coll.GetComponent<AudioSource>().enabled = true;
        }
        else if (coll.gameObject.tag == "Fruit")
        {

            // Stops a second contact on the same throw from counting another point.
            if (hit == false)
            {
                flying = false;
                // Parenting to the fruit makes the knife follow the fruit's movement from now on.
                transform.parent = coll.transform;
                GameObject p = Instantiate(hitParticles[GameManager.selectedfruit], transform.position, Quaternion.identity);
                p.transform.parent = this.transform;
                originalcollider.enabled = false;
                hitcollider.enabled = true;
                hitcollider.isTrigger = true;
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                GameManager.score++;
                hit = true;
                // Raised once the knife is stuck, so a level completion flings it off with the others.
                EventsManager.knifeishit();
            }

        }
        else
        {
            if (hit == false)
            {
                flying = false;
                GetComponent<Rigidbody2D>().gravityScale = 2;
                EventsManager.gameisover();
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                angletogo = coll.gameObject.transform;
                addforce();
            }
        }
    }

    void addforce()
    {
        originalcollider.enabled = false;
        hitcollider.enabled = false;
        // Angle, in radians, of the line from the obstacle to the knife; e.g. a knife directly
        // below the obstacle gives -90°, so it is pushed downward, then spread by a random whole
        // number of degrees from -40 to 39.
        float angle = Mathf.Atan2(transform.position.y - angletogo.transform.position.y, transform.position.x - angletogo.transform.position.x);
        angle += Random.Range(-40, 40) * Mathf.Deg2Rad;
        angle = angle * Mathf.Rad2Deg;
        Vector3 forceDirection = Quaternion.AngleAxis(angle, Vector3.forward) * Vector3.right;
        GetComponent<Rigidbody2D>().AddForce(forceDirection * 200);
        GetComponent<Rigidbody2D>().AddTorque(Random.Range(-500, 500));
        transform.parent = null;
        Invoke("LoadGameOver", 2);
    }

    private void LoadGameOver()
    {

        // With an ad ready, the continue offer is shown and this knife is removed; otherwise the
        // static game-over count rises and the GameOver scene loads.
        if (Advertisement.IsReady())
        {

            GameManager.Instance.enableContinue();
            Destroy(this.gameObject);

        }
        else
        {
            GameManager.numberofgameover++;
            if (GameManager.numberofgameover >= 3)
            {
                AdManager.I.GameOver();
            }
            SceneManager.LoadScene("GameOver");
        }



    }




    void addforcerandom()
    {
        float angle = Random.Range(0, 360);
        angle = angle * Mathf.Rad2Deg;

        Vector3 forceDirection = Quaternion.AngleAxis(angle, Vector3.forward) * Vector3.right;

        // Turns off every collider so the knife passes through everything while gravity and a
        // random push and spin carry it away; it is destroyed three seconds later.
        GetComponent<Collider2D>().enabled = false;
        originalcollider.enabled = false;
        hitcollider.enabled = false;
        GetComponent<Rigidbody2D>().gravityScale = 2;
        GetComponent<Rigidbody2D>().AddForce(forceDirection * 200);
        GetComponent<Rigidbody2D>().AddTorque(Random.Range(-500, 500));
        transform.parent = null;
        Invoke("DestroythisObject", 3f);

    }

    void DestroythisObject()
    {
        Destroy(this.gameObject);
    }



    void OnCollisionEnter2D(Collision2D coll)
    {


    }
}
