/*
 * Drives the row of knife icons under knifeparent and holds per-level tables that are indexed by
 * level number. One second after Start, the first GameManager.levelgoal icons are switched on.
 * After each knife-hit event, the first GameManager.currentlevelgoal icons are shown white and
 * those from index levelgoal upward are painted black.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    private static LevelManager instance;

    public GameObject knifeparent;
    public int[] knifestohit;
    public int[] diamondstospawn;
    public int[] hurdlestospawn;
    public float[] speedperlevel;
    public float[] changespeedpersec;

    private void OnEnable()
    {
        EventsManager.OnTheKnifeHit += knifehit;
    }

    private void OnDisable()
    {
        EventsManager.OnTheKnifeHit -= knifehit;
    }

    public static LevelManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<LevelManager>();
            }

            return instance;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Called by name, so renaming InitializeKnifes breaks this delayed call without a compile
        // error.
        Invoke("InitializeKnifes", 1);
    }

    void InitializeKnifes()
    {
        for (int i = 0; i < GameManager.levelgoal; i++)
        {
            knifeparent.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    void knifehit()
    {

        for (int i = 0; i < GameManager.currentlevelgoal; i++)
        {

            knifeparent.transform.GetChild(i).gameObject.SetActive(true);
            knifeparent.transform.GetChild(i).GetComponent<Image>().color = Color.white;
        }
        // Walks down from currentlevelgoal-1 to levelgoal; e.g. with levelgoal 3 and
        // currentlevelgoal 5, children 4 and 3 turn black and 0 to 2 stay white. If
        // currentlevelgoal is not above levelgoal, the loop runs zero times.
        for (int i = GameManager.currentlevelgoal - 1; i >= GameManager.levelgoal; i--)
        {
            knifeparent.transform.GetChild(i).GetComponent<Image>().color = Color.black;
        }



    }

    public int knifetohitinthelevel(int levelnumber)
    {
        return knifestohit[levelnumber];
    }
}
