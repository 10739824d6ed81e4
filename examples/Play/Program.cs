// The start: does the engine's part for the game's scripts. It builds the scenes, loads "Menu", then plays
// the commands read from standard input (see README.md), printing what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

// A first argument that parses as an int seeds Random so a run can be replayed; otherwise the tick
// count seeds it.
UnityEngine.Random.InitState(args.Length > 0 && int.TryParse(args[0], out var seed) ? seed : Environment.TickCount);
Scenes.Register();
Engine.Load("Menu");
Show();
for (string line; (line = Console.ReadLine()) != null;)
{
    // Runs of spaces split words without empty ones, so a blank or all-space line gives none and
    // is skipped.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    var scene = Engine.scene;
    // A load asked for during the command happens at the end of one of its frames, so Engine.scene
    // may change.
    Command(words);
    // A scene just loaded shows once its first frame has run.
    if (Engine.scene != scene) Engine.Play(Engine.dt);
    Show();
}
// Unity saves PlayerPrefs when the application quits.
PlayerPrefs.Save();

static void Command(string[] w)
{
    switch (w[0])
    {
        // One frame with the button down, then 0.5 s, which is 25 frames of 0.02 s.
        case "tap":
            Engine.Tap();
            Engine.Play(0.5f);
            break;
        case "wait":
            // Play rounds to whole frames: "wait 1" runs 50, and a wait under half a frame runs
            // none.
            if (w.Length > 1 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) Engine.Play(seconds);
            else Console.WriteLine("wait needs a number of seconds");
            break;
        case "click":
            // Find also sees hidden objects; SetActive skips the on-screen check and shows the
            // object only for a literal "true".
            var go = w.Length > 2 ? Engine.Find(w[1]) : null;
            // Later words go as ints where they parse and as strings otherwise, and Click picks
            // the public method with those parameter types, so "click X M 3" wants M(int).
            if (go == null) Console.WriteLine(w.Length > 2 ? "no object named " + w[1] : "click needs an object and a method");
            else if (w[2] == "SetActive") go.SetActive(w.Length > 3 && w[3] == "true");
            else if (!go.activeInHierarchy) Console.WriteLine(w[1] + " is not on screen");
            else if (!Engine.Click(go, w[2], w.Skip(3).Select(a => int.TryParse(a, out var n) ? n : (object)a).ToArray()))
                Console.WriteLine(w[1] + " has no method " + w[2]);
            // Runs even after a failed click, so a load the method asked for is done before Show.
            Engine.Play(Engine.dt);
            break;
        case "ad":
            if (w.Length > 1 && w[1] == "none") Advertisement.ready = false;
            else if (w.Length > 1 && Enum.TryParse<ShowResult>(w[1], true, out var result)) (Advertisement.ready, Advertisement.result) = (true, result);
            else Console.WriteLine("ad needs finished, skipped, failed or none");
            break;
        case "prefs":
            Console.WriteLine($"saved: diamond {PlayerPrefs.GetInt("diamond")}, hiscore {PlayerPrefs.GetInt("hiscore")}, highestlevel {PlayerPrefs.GetInt("highestlevel")}");
            break;
        default:
            Console.WriteLine("unknown command: " + w[0]);
            break;
    }
}

static void Show()
{
    Console.WriteLine($"[{Engine.scene}]");
    foreach (var t in Live<Text>()) Console.WriteLine($"{t.gameObject.name}: {t.text}");
    foreach (var shop in Live<ShopManager>())
        Console.WriteLine(shop.gameObject.name + " grey: " + string.Join(" ", Enumerable.Range(0, 5).Where(i => shop.FruitImages[i].sprite == shop.FruitGreySprites[i])));
    if (Engine.scene != "Game") return;

    var icons = LevelManager.Instance.knifeparent.transform;
    var shown = Enumerable.Range(0, icons.childCount).Select(icons.GetChild).Where(t => t.gameObject.activeSelf).ToList();
    var white = shown.Count(t => t.GetComponent<Image>().color == Color.white);
    Console.WriteLine($"knife icons: {white} white, {shown.Count - white} black");

    var fruit = UnityEngine.Object.FindObjectOfType<FruitsRotater>();
    // Skips White and FruitImage, the fruit's first two children as Scenes builds them.
    var on = Enumerable.Range(2, fruit.transform.childCount - 2).Select(fruit.transform.GetChild).ToList();
    // The fruit is built at the origin, so any other position reads as shaking.
    Console.WriteLine("fruit: " + (fruit.FruitImage.activeSelf ? fruit.FruitImage.GetComponent<SpriteRenderer>().sprite?.name : "broken")
        + (fruit.transform.position != Vector3.zero ? ", shaking" : "") + (fruit.white.activeSelf ? ", flashed" : ""));
    Console.WriteLine("on the fruit: " + string.Join(", ", on.Where(t => t.GetComponent<knife>() == null)
        .Select(t => $"{(t.GetChild(0).GetComponent<Diamond>() != null ? "diamond" : "hurdle")} at {Angle(t.localRotation)}°")
        .Append(on.Count(t => t.GetComponent<knife>() != null) + " knives stuck")));
    // An unparented knife within 0.01 of y = -3.8 is the one reported ready.
    var ready = Live<knife>().FirstOrDefault(k => k.transform.parent == null && Mathf.Abs(k.transform.position.y + 3.8f) < 0.01f);
    if (ready != null) Console.WriteLine("knife ready: " + ready.SpriteRend.sprite?.name);
    var panel = GameManager.Instance.continueObject.GetComponent<ResumePanel>();
    if (panel.gameObject.activeSelf)
        Console.WriteLine("continue panel open" + (panel.resumebutton.activeSelf ? ", resume button" : "") + (panel.nothanks.activeSelf ? ", no thanks" : ""));
}

// For a turn θ about z, the quaternion's z and w are sin θ/2 and cos θ/2, so twice Atan2 gives θ;
// 270° gives Atan2 135° and stays 270 after the wrap into 0 to 359.
static int Angle(Quaternion q) => ((int)Math.Round(2 * Math.Atan2(q.z, q.w) * Mathf.Rad2Deg) + 360) % 360;

// Only the first T of each active object counts.
static List<T> Live<T>() where T : Component =>
    Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToList();
