using UnityEngine;
using UnityEngine.UI;

public class GameOverManager : MonoBehaviour {

    public int Score, HiScore, Level;
    public Text ScoreText, LevelText;
    public void openInsta() {
        Application.OpenURL("https://www.instagram.com");
    }
    // Use this for initialization
    void Start () {
        //save that diamonds 
        PlayerPrefs.SetInt("diamond", GameManager.diamond);
        ScoreText.text = GameManager.score + "";
        LevelText.text = "STAGE " + GameManager.currentlevel ;
        //save the hiscore
        if (PlayerPrefs.GetInt("hiscore") < GameManager.score) {
            PlayerPrefs.SetInt("hiscore", GameManager.score);
        }
        //save the highest level score
        if (PlayerPrefs.GetInt("highestlevel") < GameManager.currentlevel) {
            PlayerPrefs.SetInt("highestlevel", GameManager.currentlevel);
        }
        LoginUI.Instance.saveData();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
