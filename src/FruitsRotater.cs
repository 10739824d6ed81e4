/*
 * Spins the chosen fruit and scatters hurdles and diamonds around it at random angles. Each spawn
 * checks the shared zrotation list, so hurdles and diamonds stay at least 30 degrees apart from
 * every earlier spawn. The randomeMovement coroutine keeps picking a new target speed, and Update
 * eases toward it every frame. Event handlers react to knife hits, game over and level completion.
 * A level completion clears the angles and, after one second, respawns a fresh fruit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FruitsRotater : MonoBehaviour {
    public GameObject[] brokenpieces;
    public Sprite[] fruitsprites;
    public Sprite[] whiteprites;
    public GameObject hurdle;
    public GameObject diamond;
    public float newspeed,speed;
     float rot = 0;
    public GameObject white,FruitImage;
    public AudioClip cutsound,hitsound,gameoverclip;
    public AudioSource src;
    public int numberofhurdles,numberofdiamonds;
    int multiplier;
    /// <summary>
    /// Angles in degrees of every hurdle and diamond on the current fruit. It is cleared only in
    /// LevelComplete.
    /// </summary>
    public List<float> zrotation = new List<float>();
    // Use this for initialization

    private void Start() {
        Debug.Log(GameManager.selectedfruit);
        FruitImage.GetComponent<SpriteRenderer>().sprite = fruitsprites[GameManager.selectedfruit];
        white.GetComponent<SpriteRenderer>().sprite = whiteprites[GameManager.selectedfruit];
         multiplier = 1;
        // The bound is rerolled on each loop test, and Random.Range on ints excludes its top
        // value. The loop can therefore end early, and rejected angles spawn nothing, so fewer
        // than numberofhurdles-2 objects may appear.
        for (var i =0; i < Random.Range(numberofhurdles-2,numberofhurdles); i++){
         SpawnHurdles();
        }
          for (var i =0; i < Random.Range(numberofdiamonds-2,numberofdiamonds); i++){
         SpawnDiamonds();
        }
        newspeed = Random.Range(LevelManager.Instance.speedperlevel[GameManager.currentlevel],LevelManager.Instance.speedperlevel[GameManager.currentlevel]+2);
        StartCoroutine("randomeMovement");
    }
    IEnumerator randomeMovement(){
        // The float range gives a target between speedperlevel and that value plus 2, read from
        // the current level.
        newspeed = Random.Range(LevelManager.Instance.speedperlevel[GameManager.currentlevel],LevelManager.Instance.speedperlevel[GameManager.currentlevel]+2);
         // From level 6 up, one roll in three flips the sign that is kept in multiplier.
         if (Random.Range(0, 3) == 1 &&GameManager.currentlevel>5) {
            multiplier *=-1;
        }
        if (GameManager.currentlevel>=5) {
            newspeed*=multiplier;
        }
        // The coroutine waits the level's interval and then starts a fresh copy of itself, so it
        // runs until it is stopped by name.
        yield return new WaitForSeconds(LevelManager.Instance.changespeedpersec[GameManager.currentlevel]);
         StartCoroutine("randomeMovement");

    }
    void SpawnHurdles()
    {
        bool can = true;

        // The int overload gives a whole angle from 0 to 359.
        float zRotation = Random.Range(0, 360);
        
        
        //checking that the generated rotation is not close with any other rotation it should have a distance of atleast 30deg
        if (zrotation.Count > 0)
        {
            for (int t = 0; t < zrotation.Count; t++)
            {
                // DeltaAngle takes the shortest way around the circle. For example, 350 and 10 are
                // 20 apart, so 350 is rejected.
                if (Mathf.Abs(Mathf.DeltaAngle(zRotation, zrotation[t])) < 30)
                {
                    can = false;
                    break;
                }
            }
        }


        if (can)
        {

            GameObject clone = Instantiate(hurdle, transform.position, Quaternion.identity);
            clone.transform.rotation = Quaternion.Euler(0, 0, zRotation);
            clone.transform.parent = transform;
            // Storing the angle here is what lets later hurdles and diamonds avoid it.
            zrotation.Add(zRotation);
          
        }
        else
        {

        }
    }
    //spawn diamonds in between every hurdle with random ppositions
     void SpawnDiamonds()
    {
        bool can = true;

        float zRotation = Random.Range(0, 360);
       
        
        //checking if the angle generayed is not close with the alreay generatedones it should be atleast a distance of 30 deg
        if (zrotation.Count > 0)
        {
            for (int r = 0; r < zrotation.Count; r++)
            {
                // The check uses the same list as the hurdles, so a diamond also keeps 30 degrees
                // from each hurdle.
                if (Mathf.Abs(Mathf.DeltaAngle(zRotation, zrotation[r])) < 30)
                {
                    can = false;
                    break;
                }
            }
        }


        if (can)
        {
   
            GameObject clone = Instantiate(diamond, transform.position, Quaternion.identity);
            clone.transform.rotation = Quaternion.Euler(0, 0, zRotation);
            clone.transform.parent = transform;
            zrotation.Add(zRotation);
          
        }
        else
        {

        }
    }
    //its subscribing the events for the objects
    private void OnEnable() {
        // Each handler added here is removed in OnDisable, so a disabled rotater gets no events.
        EventsManager.OnTheKnifeHit += knifehit;
        EventsManager.OnTheGameOver += gameover;
        EventsManager.OnTheLevelCompletion += LevelComplete;
    }
    //unsubscribeling the events
    private void OnDisable() {
        EventsManager.OnTheKnifeHit -= knifehit;
        EventsManager.OnTheGameOver -= gameover;
        EventsManager.OnTheLevelCompletion -= LevelComplete;
    }
    private void Update() {
        // Each frame closes currentlevel percent of the gap. At level 3, a speed of 0 with a
        // target of 4 becomes 0.12.
        speed = Mathf.Lerp(speed, newspeed,GameManager.currentlevel*0.01f);
        // rot builds up speed degrees per frame, so the sign of speed sets the spin direction.
        transform.rotation = Quaternion.Euler(0, 0, rot += speed);
    }
    private void knifehit() {
        src.PlayOneShot(hitsound);
        // Shows the first child of the fruit as the hit effect.
        transform.GetChild(0).gameObject.SetActive(true);
    }
    private void gameover() {
        speed = 0;
        src.PlayOneShot(gameoverclip);
        CancelInvoke("randomeMovement");
    }
    //spawnthe new empty fruit with hurdles and diamonds respective to that and start to move
    private void SpawnNewFruit(){
         // An int range of n-1 to n excludes n, so each test returns n-1 and the loop spawns up to
         // n-1 hurdles.
         for (var i =0; i < Random.Range(LevelManager.Instance.hurdlestospawn[GameManager.currentlevel]-1,LevelManager.Instance.hurdlestospawn[GameManager.currentlevel]); i++){
         SpawnHurdles();
        }
         for (var i =0; i < Random.Range(LevelManager.Instance.diamondstospawn[GameManager.currentlevel]-1,LevelManager.Instance.diamondstospawn[GameManager.currentlevel]); i++){
         SpawnDiamonds();
        }

        FruitImage.gameObject.SetActive(true);
        randomeMovement();
        InvokeRepeating("randomeMovement",3,3);
        // Shooting is re-enabled here after GameManager switched it off on completion.
        GameManager.canshoot = true;
    }
    //level complete animation shoot sound for 3 times and show empty fruit and respawn
    private void LevelComplete(){
        src.PlayOneShot(cutsound);
        src.PlayOneShot(cutsound);
        src.PlayOneShot(cutsound);
        // The broken-pieces prefab is chosen by the same fruit index as the sprites.
        Instantiate(brokenpieces[GameManager.selectedfruit],transform.position,Quaternion.identity);
        FruitImage.gameObject.SetActive(false);
        StopCoroutine("randomeMovement");
        StartCoroutine("randomeMovement");
       
        // The old angles are cleared so that the new fruit's spawns are checked only against each
        // other.
        zrotation.RemoveRange(0, zrotation.Count);
        Invoke("SpawnNewFruit",1);



    }
}
