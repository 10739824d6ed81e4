using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;
/// <summary>
/// Holds game state in statics so other scripts read it without a reference. It tracks the knives
/// left in a stage, the stage number and ad continues.
/// </summary>
public class GameManager : MonoBehaviour {
    private static GameManager instance;
    //selecet fruit id
    public static int selectedfruit;
    //selected knife id
    public static int selectedknife;
    //controls the boss or garanted diamond level
    public static int levelsbeforeboss;
    //current goal in original
    public static int currentlevelgoal;
    //diamond count
    public static int diamond;
    //the goal in order to complete -1
    public static int levelgoal;
    //current level count
    public static int currentlevel;
    //current game num of score
    public static int score;
    //check if player can shoot 
    public static bool canshoot;
    //how much number of game over
    public static int numberofgameover;
    //res;med or not
    public static bool resumed;

    //continue once
    int continueonce = 0;
    //gameobject that offers to continue
    public GameObject continueObject;
    
    //main mananage instance
    public static GameManager Instance {

        // Found on first access, then cached.
        get {
            if(instance == null) {
                instance = FindObjectOfType<GameManager>();
            }
            return instance;
        }

    }

    private void OnEnable() {
        EventsManager.OnTheKnifeHit += knifehit;
    }
    private void OnDisable() {
        EventsManager.OnTheKnifeHit -= knifehit;

    }
    // Use this for initialization
    void Start () {
        // Statics outlive scene loads, so each new game resets them here.
        resumed = false;
        continueonce = 0;
        //here the data will be loaded
        diamond= PlayerPrefs.GetInt("diamond");

        score = 0;
        // getNextLevelDetails increments this, so the first stage is 1.
        currentlevel = 0;
        canshoot = true;
        continueonce = 0;
        getNextLevelDetails();
        
	}
    //feetch all info about the current level
    void getNextLevelDetails() {
        //increase current level
        currentlevel++;
        //level goal in original
        levelgoal = LevelManager.Instance.knifetohitinthelevel(currentlevel);
        //level goal actual
        currentlevelgoal = levelgoal;
        //after how many levels we need to put boss level/garanted diamond level
        levelsbeforeboss = 3;
    }

    // Update is called once per frame
    void Update () {
        //if user taps shoot a knife
        if(Input.GetMouseButtonDown(0)) {
            if (canshoot)
            {
                EventsManager.shootknife();
            }
        }
	}

    //enable continue with the ads
    public void enableContinue() {
        // continueonce is reset in Start, so each game offers three continues and the fourth loss
        // ends it.
        if (continueonce<3)
        {
            continueObject.SetActive(true);
            continueonce++;
        }
        else
        {
            // numberofgameover is not reset in Start, so this ad count carries across games.
            if (numberofgameover>=3)
            {
                numberofgameover = 0;
                AdManager.I.GameOver(); 
            }
            SceneManager.LoadScene("GameOver");
        }
        
    }
    public void noThanks() {
        numberofgameover++;
        if (numberofgameover >= 3)
        {
            numberofgameover = 0;
            AdManager.I.GameOver(); // diplaying the gameover ad
        }
        SceneManager.LoadScene("GameOver");
    }
    //when a knife hits the fruit to increase all the decrease the field and score
    void knifehit() {
        //if not resummed the decrease the level
        if (!resumed) { levelgoal--; }
        // A hit right after resuming does not lower the goal, and the flag clears either way.
        resumed = false;

        // The next level is set up before the event fires, so listeners already see the new
        // currentlevel and its speed settings. Shooting stays off until the new fruit is spawned.
        if(levelgoal <= 0) {
            //get next level details from the start 
            getNextLevelDetails();

            canshoot = false;
            //trigger that the level is complete
            EventsManager.leveliscomplete();
        }
    }
    }
