using UnityEngine;

/// <summary>
/// Keeps the player's data. Only the local save is here; nothing calls a sign-in or cloud side.
/// </summary>
public class LoginUI : MonoBehaviour {
    private static LoginUI instance;

    public static LoginUI Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<LoginUI>();
            }
            return instance;
        }
    }

    //writes the saved player values to storage
    public void saveData() {
        PlayerPrefs.Save();
    }
}
