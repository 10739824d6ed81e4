/*
 * Drives the game's scenes frame by frame through Engine and checks HUD texts, what sits on the
 * fruit, static GameManager fields and saved PlayerPrefs. Each test starts from the state the
 * constructor resets. StartGame loads "Game" and waits until the knife icons show. ThrowWhen steps
 * single frames until a condition on the fruit's rim holds, then taps and lets the throw land.
 * Stick and Lose are built on it, aiming at a clear bottom or at a hurdle. Console output is
 * captured so tests can check what the ad and link calls print.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the start's scenes: what a player does, then the rules underneath.
public class GameTests
{
    /// <summary>
    /// Collects everything written to the console during one test; the ad and link checks search
    /// this text.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Runs before every test and puts all static and saved state back to a known start: engine
    /// objects, saved prefs, the random seed, the GameManager counters and a ready ad that
    /// finishes. These are shared statics, so the assembly turns off parallel tests.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        // A fixed seed makes hurdle and diamond placement repeat from run to run.
        UnityEngine.Random.InitState(1);
        GameManager.selectedfruit = GameManager.selectedknife = GameManager.numberofgameover = 0;
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        Scenes.Register();
        // Redirected last, so only output from the test itself is captured.
        Console.SetOut(output);
    }

    [Fact]
    public void ANewGameStartsAtStageOneWithTheSavedDiamonds()
    {
        PlayerPrefs.SetInt("diamond", 12);
        Engine.Load("Game");
        Engine.Play(0.5f);
        // No diamonds have been earned yet, so the diamond text shows only the 12 saved
        // beforehand.
        Assert.Equal(("1", "0", "12"), (Text("Stage"), Text("Score"), Text("Diamond")));
        Assert.NotEmpty(On(IsHurdle));
        // At 0.5 s no knife icon is shown yet; by 1.1 s all three are white, which is why
        // StartGame waits 1.1 s.
        Assert.Equal((0, 0), Icons());
        Engine.Play(0.6f);
        Assert.Equal((3, 0), Icons());
    }

    [Fact]
    public void AThrowThatSticksScoresAndBringsANewKnife()
    {
        StartGame();
        // Icons for just the stage's three knives: the darkening stays within them.
        var icons = LevelManager.Instance.knifeparent.transform;
        while (icons.childCount > 3) icons.GetChild(3).parent = null;
        // One knife thrown of three: two icons stay white and one turns dark, giving (2, 1).
        Stick();
        Assert.Equal(("1", (2, 1)), (Text("Score"), Icons()));
        Assert.Single(On(IsKnife));
        Assert.NotNull(ReadyKnife());
        Assert.True(Fruit.white.activeSelf);
        // The hit leaves the fruit away from the origin.
        Assert.NotEqual(Vector3.zero, Fruit.transform.position);
    }

    [Fact]
    public void AThrowThroughADiamondCollectsIt()
    {
        StartGame();
        var diamonds = On(IsDiamond).Count;
        // Clear allows diamonds at the bottom, so the knife can go through one that sits within 3
        // degrees of the bottom.
        ThrowWhen(() => Clear() && Near(IsDiamond, 3));
        Assert.Equal(1, GameManager.diamond);
        Assert.Equal(diamonds - 1, On(IsDiamond).Count);
        Engine.Play(3);
        // Counts across the whole engine, so the collected diamond must be gone from the scene,
        // not just taken off the fruit.
        Assert.Equal(diamonds - 1, Engine.Objects.Count(g => g.GetComponent<Diamond>() != null));
    }

    [Fact]
    public void AClearedStageBreaksTheFruitAndBringsTheNextOne()
    {
        StartGame();
        Stick();
        Stick();
        // The stage's third knife sticks and the stage is cleared at once.
        Stick();
        Assert.Equal("2", Text("Stage"));
        Assert.False(Fruit.FruitImage.activeSelf);
        Assert.NotNull(Engine.Find("PiecesOfFruit0"));
        // Every stuck knife, hurdle and diamond has left the broken fruit.
        Assert.Empty(On(t => true));
        Engine.Play(0.6f);
        Assert.True(Fruit.FruitImage.activeSelf);
        Assert.Single(On(IsHurdle));
        Assert.InRange(Fruit.newspeed, 4, 6);
        // Stage 2 lights two markers; see the marker test for how the stage maps to a count.
        Assert.Equal(2, Markers());
        Assert.Equal((4, 0), Icons());
        Engine.Play(3);
        // After 3 s the only knife left in the scene is the one waiting to be thrown.
        Assert.Single(Engine.Objects, g => g.GetComponent<knife>() != null);
    }

    [Fact]
    public void AThrowIntoAStuckKnifeBouncesOffAndOffersAContinue()
    {
        StartGame();
        Stick();
        // Aiming within 3 degrees of the knife stuck by the first throw.
        ThrowWhen(() => Near(IsKnife, 3));
        Assert.Equal(1, GameManager.score);
        Assert.Null(ReadyKnife());
        // The bounced knife does not join the fruit, so the stuck count stays at one.
        Assert.Single(On(IsKnife));
        Assert.False(Panel.gameObject.activeSelf);
        // The panel shows only after 2.1 s in all: 0.5 s inside ThrowWhen plus these 1.6 s.
        Engine.Play(1.6f);
        Assert.True(Panel.gameObject.activeSelf);
    }

    [Fact]
    public void TheContinuePanelResumesOnAFinishedVideoAndEndsAfterTenSeconds()
    {
        StartGame();
        Lose();
        Assert.False(Panel.nothanks.activeSelf);
        Engine.Play(3);
        // The "no thanks" choice stays hidden for the panel's first 3 s.
        Assert.True(Panel.nothanks.activeSelf);
        Engine.Click(Panel.gameObject, "showRewardedAd");
        Engine.Play(0.2f);
        // The saved diamonds were cleared, so the 30 here all come from the finished video.
        Assert.Equal(30, GameManager.diamond);
        Assert.False(Panel.gameObject.activeSelf);
        Assert.NotNull(ReadyKnife());
        Lose();
        // With no choice made, the panel ends the game once 10 s have passed.
        Engine.Play(10);
        Assert.Equal("GameOver", Engine.scene);
    }

    [Fact]
    public void TheGameOverAdShowsOnTheThirdGameOver()
    {
        for (var game = 1; game <= 3; game++)
        {
            // Checked before each game, so the ad must not print after the first or second game
            // over.
            Assert.DoesNotContain("ad shown: default", output.ToString());
            StartGame();
            Lose();
            Engine.Click(Engine.Find("GameManager"), "noThanks");
            // One frame is enough for "noThanks" to reach the GameOver scene.
            Engine.Play(Engine.dt);
            Assert.Equal("GameOver", Engine.scene);
        }
        Assert.Contains("ad shown: default", output.ToString());
        // The game-over counter goes back to 0 once the ad has shown.
        Assert.Equal(0, GameManager.numberofgameover);
    }

    [Fact]
    public void TheGameOverScreenSavesTheBestsForTheNextStart()
    {
        (GameManager.score, GameManager.currentlevel, GameManager.diamond) = (7, 2, 40);
        Engine.Load("GameOver");
        Engine.Play(Engine.dt);
        Assert.Equal(("7", "STAGE 2"), (Text("ScoreText"), Text("LevelText")));
        // The prefs are read only after Engine.Reset, so the saved values have to outlast the
        // scene.
        Engine.Reset();
        Assert.Equal((40, 7, 2), (PlayerPrefs.GetInt("diamond"), PlayerPrefs.GetInt("hiscore"), PlayerPrefs.GetInt("highestlevel")));
    }

    [Fact]
    public void TheShopsSellAndTheNextGameShowsTheSelection()
    {
        PlayerPrefs.SetInt("diamond", 150);
        Engine.Load("Shop");
        Engine.Play(Engine.dt);
        // An unbought knife shows its grey sprite.
        Assert.Equal("Knife1 grey", Shop("KnifeShop").FruitImages[1].sprite.name);
        Engine.Click(Engine.Find("KnifeShop"), "selectFruit", 1);
        Engine.Click(Engine.Find("FruitShop"), "selectFruit", 2);
        Engine.Play(Engine.dt);
        // Both purchases together spend exactly the 150 diamonds.
        Assert.Equal(("0", "Selected", "Knife1"), (Text("Diamonds"), Text("KnifePrice1"), Shop("KnifeShop").FruitImages[1].sprite.name));
        StartGame();
        // The choices made in the shop carry into the next game's fruit and ready knife.
        Assert.Equal(("Fruit2", "Knife1"), (Fruit.FruitImage.GetComponent<SpriteRenderer>().sprite.name, ReadyKnife().SpriteRend.sprite.name));
    }

    [Fact]
    public void TheGiftGivesThirtyDiamonds()
    {
        PlayerPrefs.SetInt("diamond", 5);
        Engine.Load("Menu");
        Engine.Find("Gifts").SetActive(true);
        Engine.Play(0.9f);
        // At 0.9 s the panel is open but nothing has been saved yet.
        Assert.Equal((5, true), (PlayerPrefs.GetInt("diamond"), Engine.Find("GiftPanel").activeSelf));
        Engine.Play(0.2f);
        Assert.Equal("30", Text("diamondsgiven"));
        Engine.Play(2);
        Assert.False(Engine.Find("GiftPanel").activeSelf);
        Engine.Reset();
        // The 30 given are added to the 5 already saved.
        Assert.Equal(35, PlayerPrefs.GetInt("diamond"));
    }

    [Fact]
    public void TheButtonsLoadScenesAndOpenTheLink()
    {
        Engine.Load("Menu");
        Engine.Click(Engine.Find("SceneLoader"), "OpenLink");
        Engine.Click(Engine.Find("SceneLoader"), "loadtheScene", "Shop");
        Engine.Play(Engine.dt);
        Assert.Equal("Shop", Engine.scene);
        Assert.Contains("link opened: https://www.instagram.com", output.ToString());
    }

    [Fact]
    public void WhatTheFruitCarriesStaysThirtyDegreesApart()
    {
        for (var seed = 0; seed < 30; seed++)
        {
            UnityEngine.Random.InitState(seed);
            Engine.Load("Game");
            Engine.Play(Engine.dt);
            var angles = Fruit.zrotation;
            Assert.Equal(angles.Count, On(t => true).Count);
            // Each angle is paired with every later one, and each gap is measured the short way
            // round. For example, angles 10 and 350 give DeltaAngle -20, so a gap of 20, which
            // would fail the 30-degree rule.
            Assert.All(angles.SelectMany((a, i) => angles.Skip(i + 1), (a, b) => Mathf.Abs(Mathf.DeltaAngle(a, b))), d => Assert.True(d >= 30));
        }
    }

    [Fact]
    public void TheResumeDoesNotLowerTheStageGoal()
    {
        StartGame();
        Stick();
        Lose();
        Engine.Click(Panel.gameObject, "showRewardedAd");
        Engine.Play(0.2f);
        // One knife stuck of the stage's three leaves a goal of 2. The failed throw and the resume
        // leave it there, and the resumed flag is cleared again.
        Assert.Equal((2, false), (GameManager.levelgoal, GameManager.resumed));
        Stick();
        Assert.Equal(1, GameManager.levelgoal);
    }

    [Fact]
    public void AGameHasThreeContinuesAndTheFourthLossEndsIt()
    {
        StartGame();
        for (var i = 0; i < 3; i++)
        {
            Lose();
            Assert.True(Panel.gameObject.activeSelf);
            Engine.Click(Panel.gameObject, "showRewardedAd");
            Engine.Play(0.2f);
        }
        // After three continues no panel is offered; the fourth loss goes straight to GameOver.
        Lose();
        Assert.Equal("GameOver", Engine.scene);
    }

    [Fact]
    public void TheGameOverScreenKeepsTheLargerSavedBests()
    {
        PlayerPrefs.SetInt("hiscore", 9);
        PlayerPrefs.SetInt("highestlevel", 3);
        (GameManager.score, GameManager.currentlevel) = (4, 2);
        Engine.Load("GameOver");
        Engine.Play(Engine.dt);
        // Lower results from the finished game do not overwrite the larger saved bests.
        Assert.Equal((9, 3), (PlayerPrefs.GetInt("hiscore"), PlayerPrefs.GetInt("highestlevel")));
    }

    [Fact]
    public void TheShopRefusesWhatTheDiamondsDoNotCoverAndSelectsOwnedItemsFree()
    {
        PlayerPrefs.SetInt("diamond", 40);
        PlayerPrefs.SetInt("fruit3", 1);
        Engine.Load("Shop");
        Engine.Play(Engine.dt);
        Engine.Click(Engine.Find("KnifeShop"), "selectFruit", 1);
        Engine.Click(Engine.Find("FruitShop"), "selectFruit", 3);
        Engine.Play(Engine.dt);
        // The 40 diamonds do not cover knife 1, so it stays unbought, unselected and grey.
        Assert.Equal((0, 0, "Knife1 grey"), (PlayerPrefs.GetInt("knife1"), GameManager.selectedknife, Shop("KnifeShop").FruitImages[1].sprite.name));
        // Fruit 3 is marked as owned, so selecting it costs nothing.
        Assert.Equal((40, 3, "Selected"), (PlayerPrefs.GetInt("diamond"), GameManager.selectedfruit, Text("FruitPrice3")));
    }

    [Fact]
    public void TheMarkersLightTheStageWithinItsGroupOfFour()
    {
        StartGame();
        for (var stage = 4; stage <= 7; stage++)
        {
            GameManager.currentlevel = stage;
            Engine.Play(Engine.dt);
            // Worked through: stages 4, 5, 6 and 7 light 0, 1, 2 and 3 markers.
            Assert.Equal(stage % 4, Markers());
        }
    }

    [Fact]
    public void WithoutAFinishedVideoThePanelStaysAndWithoutAnAdTheGameEnds()
    {
        StartGame();
        Lose();
        foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.result = result;
            Engine.Click(Panel.gameObject, "showRewardedAd");
            Engine.Play(0.2f);
            // A skipped or failed video neither closes the panel nor gives diamonds; the loop
            // checks both results on the same panel.
            Assert.Equal((true, 0), (Panel.gameObject.activeSelf, GameManager.diamond));
        }
        StartGame();
        Advertisement.ready = false;
        Lose();
        // When no ad is ready, the loss ends the game at once and counts as the first game over.
        Assert.Equal(("GameOver", 1), (Engine.scene, GameManager.numberofgameover));
    }

    static FruitsRotater Fruit => UnityEngine.Object.FindObjectOfType<FruitsRotater>();
    static ResumePanel Panel => GameManager.Instance.continueObject.GetComponent<ResumePanel>();
    static ShopManager Shop(string name) => Engine.Find(name).GetComponent<ShopManager>();
    static string Text(string name) => Engine.Find(name).GetComponent<Text>().text;
    /// <summary>
    /// A knife counts as ready only when its y is exactly -3.8; a knife at any other height is
    /// ignored.
    /// </summary>
    static knife ReadyKnife() => Engine.Objects.Select(g => g.GetComponent<knife>()).FirstOrDefault(k => k != null && k.transform.position.y == -3.8f);

    static void StartGame()
    {
        Engine.Load("Game");
        // 1.1 s is the time the first test needs before all knife icons appear.
        Engine.Play(1.1f);
    }

    static (int, int) Icons()
    {
        var icons = LevelManager.Instance.knifeparent.transform;
        // Only active icons are counted; white ones are knives still to throw and the rest are
        // used, so the result is (white, used).
        var shown = Enumerable.Range(0, icons.childCount).Select(icons.GetChild).Where(t => t.gameObject.activeSelf).ToList();
        var white = shown.Count(t => t.GetComponent<Image>().color == Color.white);
        return (white, shown.Count - white);
    }

    static int Markers()
    {
        var hud = Engine.Find("HUD").transform;
        // Only the first four HUD children are the stage markers; a lit marker has the sprite
        // named "orange".
        return Enumerable.Range(0, 4).Count(i => hud.GetChild(i).GetComponent<Image>().sprite.name == "orange");
    }

    static bool IsKnife(Transform t) => t.GetComponent<knife>() != null;
    /// <summary>
    /// Hurdles and diamonds are holders whose first child carries the component; a stuck knife
    /// carries it directly.
    /// </summary>
    static bool IsHurdle(Transform t) => t.childCount > 0 && t.GetChild(0).GetComponent<HurdleKnife>() != null;
    static bool IsDiamond(Transform t) => t.childCount > 0 && t.GetChild(0).GetComponent<Diamond>() != null;

    // What sits on the fruit: stuck knives, and the hurdles and diamonds placed on its rim.
    static List<Transform> On(Func<Transform, bool> kind) =>
        Enumerable.Range(2, Fruit.transform.childCount - 2).Select(Fruit.transform.GetChild).Where(kind).ToList();

    // Degrees from the bottom of the fruit, where a thrown knife meets it.
    static float FromBottom(Transform t)
    {
        // Knives are measured from their own position and the other items from their first child.
        var d = (IsKnife(t) ? t : t.GetChild(0)).position - Fruit.transform.position;
        // Atan2 gives the direction in degrees, and the gap to -90 (straight down) is taken. A
        // point directly below gives 0, and a point level to the right gives 90.
        return Mathf.Abs(Mathf.DeltaAngle(-90, Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg));
    }

    static bool Near(Func<Transform, bool> kind, float degrees) => On(kind).Any(t => FromBottom(t) < degrees);
    /// <summary>
    /// True when no knife or hurdle lies within 35 degrees of the bottom; diamonds there do not
    /// count.
    /// </summary>
    static bool Clear() => !Near(t => !IsDiamond(t), 35);

    static void ThrowWhen(Func<bool> ready)
    {
        // Gives up after 1000 frames so a condition that never comes true cannot hang the test;
        // the tap then happens anyway.
        for (var i = 0; i < 1000 && !ready(); i++) Engine.Play(Engine.dt);
        Engine.Tap();
        // Half a second lets the knife land before the test checks the result.
        Engine.Play(0.5f);
    }

    static void Stick() => ThrowWhen(Clear);

    // A throw into a hurdle, and the 2 s until the continue panel or the GameOver screen.
    static void Lose()
    {
        ThrowWhen(() => Near(IsHurdle, 3));
        // The 1.6 s wait brings the total to 2.1 s after the tap, past the point where the panel
        // or GameOver appears.
        Engine.Play(1.6f);
    }
}
