/*
 * Shows the gift panel, scatters 30 diamond prefabs across random screen positions and, one second
 * later, shows the count and adds 30 to the saved "diamond" total. Two seconds after that, it
 * hides the panel and itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftsSpawner : MonoBehaviour {
    public Text diamondsgiven;
    public GameObject diamondstospawn;
    int diamondtospawn;
    // Use this for initialization
    void Start () {
        diamondtospawn = 30;
        diamondsgiven.transform.parent.gameObject.SetActive(true);

        spawnDiamonds();
    }
    
    // Update is called once per frame
    void Update () {
		
	}
    void DisableObjectNow() {
        diamondsgiven.transform.parent.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }
    void giveDiamonds() {
        iTween.ScaleTo(diamondsgiven.gameObject, new Vector2(1, 1), 1);
        diamondsgiven.text = diamondtospawn+""; // geting (spawning) diamonds for free
        // The gift is added to the stored total, not to GameManager.diamond.
        PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond")+ diamondtospawn);
        LoginUI.Instance.saveData();
        Invoke("DisableObjectNow", 2f);
    }
    
    public void spawnDiamonds() {
        for(int i = 0; i < diamondtospawn;i++) {
            // x is drawn from -2.5 to 2.5 and y from -1.5 to 2.5.
            Instantiate(diamondstospawn,new Vector2(Random.Range(-2.5f,2.5f), Random.Range(-1.5f, 2.5f)),Quaternion.identity);
        }
        Invoke("giveDiamonds", 1);
    }
}
