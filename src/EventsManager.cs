using System;

/// <summary>
/// The game's events. Scripts subscribe in OnEnable and drop them in OnDisable.
/// </summary>
public class EventsManager
{
    public static event Action OnTheKnifeShoot;
    public static event Action OnTheKnifeHit;
    public static event Action OnTheLevelCompletion;
    public static event Action OnTheGameOver;
    public static event Action OnTheGameResume;

    //the player tapped
    public static void shootknife() {
        OnTheKnifeShoot?.Invoke();
    }
    //a knife stuck in the fruit, or the game resumed
    public static void knifeishit() {
        OnTheKnifeHit?.Invoke();
    }
    public static void leveliscomplete() {
        OnTheLevelCompletion?.Invoke();
    }
    //a knife struck anything but the fruit or a diamond
    public static void gameisover() {
        OnTheGameOver?.Invoke();
    }
}
