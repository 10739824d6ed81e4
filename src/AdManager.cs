/*
 * Looks up the scene's AdManager on first use and caches it; GameOver shows an ad only when the ad
 * service reports one ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the game-over video ad.
/// </summary>
public class AdManager : MonoBehaviour {
    private static AdManager instance;

    public static AdManager I {
        get {
            if (instance == null) {
                instance = FindObjectOfType<AdManager>();
            }
            return instance;
        }
    }

    public void GameOver() {
        if (Advertisement.IsReady()) {
            Advertisement.Show();
        }
    }
}
