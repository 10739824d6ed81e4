/*
 * Runs the continue offer shown after a game over. Each time the panel is enabled, it restarts a
 * ten-second countdown drawn in fillImage and reveals the no-thanks button after three seconds.
 * Watching the rewarded video to the end grants 30 diamonds and resumes play, while letting the
 * countdown run out hands control to GameManager.noThanks.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ResumePanel : MonoBehaviour
{

    public GameObject nothanks;
    float timer = 10;
    public Image fillImage;
    public GameObject resumebutton;
    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnEnable()
    {
        resumebutton.gameObject.SetActive(true);
        timer = 10;
        fillImage.fillAmount = 1;
        Invoke("enableNoThanks", 3);
    }

    private void OnDisable()
    {
        nothanks.gameObject.SetActive(false);
    }

    void enableNoThanks()
    {
        nothanks.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;


        // Maps the countdown to a fill from 1 down to 0; e.g. 4 seconds after enabling, timer is 6
        // and the fill is 0.6.
        fillImage.fillAmount = (timer / 10f);

        if (timer <= 0)
        {
            GameManager.Instance.noThanks();
        }
    }

    void resumeGame()
    {

        GameManager.resumed = true;
        EventsManager.knifeishit();
        // Deactivating runs OnDisable, which hides the no-thanks button before the next time the
        // panel opens.
        gameObject.SetActive(false);
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                GameManager.diamond += 30;
                Invoke("resumeGame", 0.1f);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }


    }

    public void showRewardedAd()
    {

        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
            // Hidden so the ad cannot be started twice; after a skip or a failure it stays hidden
            // while the countdown continues.
            resumebutton.gameObject.SetActive(false);

        }

    }



}
