/*
 * Refreshes the stage display every frame from GameManager: stage, score and diamond labels, plus
 * four child progress images.
 */
using UnityEngine;
using UnityEngine.UI;

public class StagesImages : MonoBehaviour
{
    public Sprite orangeImage;
    public Sprite whiteImage;
    public Text ScoreText;
    public Text ScoreResumeText;
    public Text StageText;
    public Text DiamondText;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        StageText.text = GameManager.currentlevel + "";
        ScoreText.text = GameManager.score+"";
        DiamondText.text = GameManager.diamond+"";
        ScoreResumeText.text = GameManager.score + "";
        // The first four children must carry Image components.
        for (int i = 0; i < 4; i++)
        {
            transform.GetChild(i).GetComponent<Image>().sprite = whiteImage;
        }
        // The first currentlevel mod 4 images turn orange, e.g. level 6 lights two; multiples of 4
        // leave all white.
        for(int i = 0;i< GameManager.currentlevel % 4;i++)
        {
            transform.GetChild(i).GetComponent<Image>().sprite = orangeImage;
        }
    }
}
