// The game's scenes as the editor's scene files would hold them, built in code for the start and the
// tests. All art is blank: named sprites and clips.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Engine.Load runs each builder with building set, so scripts get Awake and OnEnable only once
    /// the whole scene exists.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Game", Game);
        Engine.AddScene("GameOver", GameOver);
        Engine.AddScene("Shop", Shop);
    }

    static void Menu()
    {
        Obj("SceneLoader").AddComponent<SceneLoader>();
        Obj("LoginUI").AddComponent<LoginUI>();
        // Gifts and GiftPanel start hidden, as separate roots; the GiftDiamond prefab is kept out
        // of the scene.
        var gifts = Obj("Gifts", active: false).AddComponent<GiftsSpawner>();
        gifts.diamondsgiven = Label("diamondsgiven", Obj("GiftPanel", active: false).transform);
        gifts.diamondstospawn = Asset(Obj("GiftDiamond"));
    }

    static void Game()
    {
        var knives = Sprites("Knife");
        var manager = Obj("GameManager").AddComponent<GameManager>();
        Obj("AdManager").AddComponent<AdManager>();

        // Index 0 is unused: the level number indexes these.
        var levels = Obj("LevelManager").AddComponent<LevelManager>();
        levels.knifeparent = Obj("KnifeIcons");
        // Sixteen icons, each hidden until a script shows it; Program's Show counts only shown
        // ones.
        for (var i = 0; i < 16; i++) Obj("Icon" + i, levels.knifeparent.transform, active: false).AddComponent<Image>();
        // Integer division steps these: knives to hit are 3 at level 1, 5 at level 5 and 13 at
        // level 20; hurdles go from 2 to 8 and diamonds from 2 to 7 over the same levels; speed is
        // 2 per level, 40 at level 20.
        levels.knifestohit = Levels(i => 3 + i / 2);
        levels.hurdlestospawn = Levels(i => 2 + i / 3);
        levels.diamondstospawn = Levels(i => 2 + i / 4);
        levels.speedperlevel = Levels(i => 2f * i);
        levels.changespeedpersec = Levels(i => 2f);

        var particles = Enumerable.Range(0, 5).Select(i => Asset(Obj("HitParticles" + i))).ToArray();
        var spawner = Obj("KnifeSpawner").AddComponent<KnifeSpawner>();
        spawner.spawnPosition = Obj("SpawnPosition", y: -5).transform;
        spawner.Knife = Asset(Knife(knives, particles));

        // Left at the origin, the position Show compares against to report shaking.
        var fruit = Obj("Fruit");
        fruit.tag = "Fruit";
        var rotater = fruit.AddComponent<FruitsRotater>();
        fruit.AddComponent<ObjectShake>();
        // A trigger of radius 1.5 at the centre, so the knife's solid circles can meet it, since
        // Physics needs a trigger on one side of a pair.
        Circle(fruit, 0, 1.5f, true);
        rotater.src = fruit.AddComponent<AudioSource>();
        // White and FruitImage must stay the first two children: Show skips exactly two to find
        // what sits on the fruit.
        rotater.white = Obj("White", fruit.transform, active: false);
        rotater.white.AddComponent<SpriteRenderer>();
        rotater.FruitImage = Obj("FruitImage", fruit.transform);
        rotater.FruitImage.AddComponent<SpriteRenderer>();
        rotater.fruitsprites = Sprites("Fruit");
        rotater.whiteprites = Sprites("Fruit", " white");
        rotater.brokenpieces = Enumerable.Range(0, 5).Select(i => Asset(Obj("PiecesOfFruit" + i))).ToArray();
        // Hurdles sit 2 from the centre and diamonds 1.9, each with its own tag.
        rotater.hurdle = OnRim<HurdleKnife>("Hurdle", 2f, "Knife");
        rotater.diamond = OnRim<Diamond>("Diamond", 1.9f, "Diamond");
        rotater.numberofhurdles = 3;
        rotater.numberofdiamonds = 3;
        rotater.cutsound = new AudioClip("cut");
        rotater.hitsound = new AudioClip("hit");
        rotater.gameoverclip = new AudioClip("gameover");

        // A live knife built the same way, apart from the prefab, waits in the scene from the
        // start.
        Knife(knives, particles);

        var hud = Obj("HUD").AddComponent<StagesImages>();
        hud.orangeImage = new Sprite("orange");
        hud.whiteImage = new Sprite("white");
        for (var i = 0; i < 4; i++) Obj("Marker" + i, hud.transform).AddComponent<Image>();
        hud.StageText = Label("Stage", hud.transform);
        hud.ScoreText = Label("Score", hud.transform);
        hud.ScoreResumeText = Label("ScoreResume", hud.transform);
        hud.DiamondText = Label("Diamond", hud.transform);

        // The panel starts hidden, with NoThanks hidden and Resume shown inside it; continueObject
        // is how the game manager and Show reach it.
        var panel = Obj("ResumePanel", active: false).AddComponent<ResumePanel>();
        panel.nothanks = Obj("NoThanks", panel.transform, active: false);
        panel.fillImage = Obj("Fill", panel.transform).AddComponent<Image>();
        panel.resumebutton = Obj("Resume", panel.transform);
        manager.continueObject = panel.gameObject;
    }

    static void GameOver()
    {
        var over = Obj("GameOverManager").AddComponent<GameOverManager>();
        over.ScoreText = Label("ScoreText");
        over.LevelText = Label("LevelText");
        Obj("LoginUI").AddComponent<LoginUI>();
        Obj("SceneLoader").AddComponent<SceneLoader>();
    }

    static void Shop()
    {
        var diamonds = Label("Diamonds");
        // Both shops share one Diamonds label; only the knife shop sets KnifeShop.
        Shop("KnifeShop", "Knife", diamonds).KnifeShop = true;
        Shop("FruitShop", "Fruit", diamonds);
        Obj("SceneLoader").AddComponent<SceneLoader>();
    }

    // Five items, each a picture and a price label on a badge; item 0 is free.
    static ShopManager Shop(string name, string item, Text diamonds)
    {
        var shop = Obj(name).AddComponent<ShopManager>();
        shop.diamondsavailable = diamonds;
        shop.FruitSprites = Sprites(item);
        shop.FruitGreySprites = Sprites(item, " grey");
        shop.price = new[] { 0, 50, 100, 150, 200 };
        shop.FruitImages = new Image[5];
        shop.Prices = new Text[5];
        for (var i = 0; i < 5; i++)
        {
            shop.FruitImages[i] = Obj(item + i, shop.transform).AddComponent<Image>();
            shop.FruitImages[i].sprite = shop.FruitSprites[i];
            var badge = Obj(item + "Badge" + i, shop.transform);
            badge.AddComponent<Image>();
            // The badge's label shows the price as text, "0" for item 0 and "200" for item 4.
            shop.Prices[i] = Label(item + "Price" + i, badge.transform, shop.price[i] + "");
        }
        return shop;
    }

    // Waits below the throw height with its colliders off until it is thrown; the tip sticks, the
    // handle is what a later knife meets.
    static GameObject Knife(Sprite[] knives, GameObject[] particles)
    {
        var go = Obj("Knife", y: -5);
        go.tag = "Knife";
        var k = go.AddComponent<knife>();
        k.allknifes = knives;
        k.hitParticles = particles;
        k.SpriteRend = go.AddComponent<SpriteRenderer>();
        // Tip circle 0.5 above the centre with radius 0.25, handle circle 0.5 below with radius
        // 0.3; neither is a trigger, so each meets only triggers.
        k.originalcollider = Circle(go, 0.5f, 0.25f, false);
        k.hitcollider = Circle(go, -0.5f, 0.3f, false);
        // Physics skips disabled colliders, so a waiting knife meets nothing.
        k.originalcollider.enabled = k.hitcollider.enabled = false;
        Body(go);
        go.AddComponent<AudioSource>().enabled = false;
        return go;
    }

    // A prefab placed at the fruit's centre and turned; its child on the rim carries the script.
    static GameObject OnRim<T>(string name, float radius, string tag) where T : Component, new()
    {
        var root = Obj(name);
        // The rim object sits radius below the root's origin, so turning the root about z carries
        // it round the fruit.
        var rim = Obj(name + "Rim", root.transform, -radius);
        rim.tag = tag;
        rim.AddComponent<T>();
        Circle(rim, 0, 0.35f, true);
        Body(rim);
        rim.AddComponent<SpriteRenderer>();
        rim.AddComponent<AudioSource>().enabled = false;
        return Asset(root);
    }

    /// <summary>
    /// The parent is set first so y is local to it; SetActive comes last and, while a scene builds,
    /// sends no messages.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(0, y, 0);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent = null, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Removed from Engine's live list, so Find, Show and messages never see it; Instantiate makes
    /// copies that they do see.
    /// </summary>
    static GameObject Asset(GameObject go)
    {
        Engine.Asset(go);
        return go;
    }

    static Collider2D Circle(GameObject go, float y, float radius, bool trigger)
    {
        var c = go.AddComponent<Collider2D>();
        c.offset = new Vector2(0, y);
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>
    /// Gravity 0 keeps the body still until a script raises it.
    /// </summary>
    static void Body(GameObject go) => go.AddComponent<Rigidbody2D>().gravityScale = 0;

    /// <summary>
    /// Names run prefix, index, suffix: Sprites("Fruit", " grey") gives "Fruit0 grey" to "Fruit4
    /// grey".
    /// </summary>
    static Sprite[] Sprites(string prefix, string suffix = "") => Enumerable.Range(0, 5).Select(i => new Sprite(prefix + i + suffix)).ToArray();

    static T[] Levels<T>(Func<int, T> value) => Enumerable.Range(0, 21).Select(value).ToArray();
}
