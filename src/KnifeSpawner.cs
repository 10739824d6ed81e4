/*
 * Puts a fresh knife in play: each time the knife-hit or game-resume event fires, a copy of the
 * Knife prefab is created at spawnPosition. Handlers are added in OnEnable and removed in
 * OnDisable, so a disabled spawner creates nothing.
 */
using UnityEngine;

public class KnifeSpawner : MonoBehaviour
{
    private static KnifeSpawner instance;

    public Transform spawnPosition;
    public GameObject Knife;

    private void OnEnable()
    {
        EventsManager.OnTheKnifeHit += spawnnewknife;
        EventsManager.OnTheGameResume += spawnnewknife;

    }

    private void OnDisable()
    {
        EventsManager.OnTheKnifeHit -= spawnnewknife;
        EventsManager.OnTheGameResume -= spawnnewknife;
    }

    /// <summary>
    /// Looked up with FindObjectOfType on first access and cached; stays null while no spawner
    /// exists in the scene.
    /// </summary>
    public static KnifeSpawner Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<KnifeSpawner>();
            }

            return instance;
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }




    private void spawnnewknife()
    {
        Instantiate(Knife, spawnPosition.position, Quaternion.identity);
    }

}
