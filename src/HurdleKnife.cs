using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
/// <summary>
/// A knife placed on the fruit as an obstacle. On level completion it flies off and is destroyed.
/// </summary>
public class HurdleKnife : MonoBehaviour
{
    private Transform angletogo;
    private bool flying, shot, hit;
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
    // Use this for initialization
    void Start()
    {
        flying = false;
        // Starting with shot true means ShootKnife does nothing until shot is cleared.
        shot = true;
        hit = true;
    }

    void UpdateSize(float size)
    {

    }
    // Update is called once per frame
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
    //ShootKnife before that its endcheking if its not shooted then only it should be able to shoot
    public void ShootKnife()
    {
        if (!shot)
        {
            StartCoroutine(Shoot());
            GetComponent<Collider2D>().enabled = true;
            shot = true;
        }

    }
    //and then is smoothly translate it by restarting the coroutine every fixed update
    private IEnumerator Shoot()
    {
        // Moves 0.7 units per physics step while flying, rescheduling itself each step.
        if (flying)
        {
            transform.Translate(0, 0.7f, 0);
            yield return new WaitForFixedUpdate();
            StartCoroutine(Shoot());
        }
    }
    //here its checking for collison by trigger
    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Fruit triggers are ignored. Any other trigger stops the knife and records what it hit.
        if (coll.gameObject.tag == "Fruit")
        { return; }
        else
        {

            flying = false;

            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            angletogo = coll.gameObject.transform;

        }

    }

    //when the level is complete then it adds a force to upside
    private void addforcerandom()
    {
        // Detaches the knife's parent from its own parent, so it no longer turns with the fruit.
        transform.parent.parent = null;
        float angle = Random.Range(0, 360);
        angle = Mathf.Rad2Deg * angle;
        // Rotating the right vector about z gives a random direction in the 2D plane.
        Vector3 forceDirection = Quaternion.AngleAxis(angle, Vector3.forward) * Vector3.right;

        // The collider goes off so a falling knife cannot register new hits. Gravity scale 2 pulls
        // it down quickly.
        GetComponent<Collider2D>().enabled = false;
        GetComponent<Rigidbody2D>().gravityScale = 2;
        GetComponent<Rigidbody2D>().AddForce(forceDirection * 200);
        GetComponent<Rigidbody2D>().AddTorque(Random.Range(-500, 500));
        Invoke("DestroythisObject", 3);
    }
    //destroy gameobject after 3 sec
    void DestroythisObject()
    {
        Destroy(gameObject);
    }
    void OnCollisionEnter2D(Collision2D coll)
    {

    }


}
