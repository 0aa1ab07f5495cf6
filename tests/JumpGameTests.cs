/*
 * Plays the pile-hopping JumpGame scene through engine frames, button presses, drags and keys, and
 * asserts the menu, daily ad claims, the jump loop with scoring, combos and flight times,
 * steering, diamonds and obstacles, revival and results, and the ways out. Open loads the scene
 * and runs one frame to reach the menu; Play adds Start, which lays out the piles and the player,
 * and Tap, which begins the run. Fall pushes the player sideways off the piles and waits for game
 * over, the usual way to reach the revival and result panels.
 */
using System;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The pile-hopping game: the JumpGame scene as the example builds it.</summary>
public class JumpGameTests : Fixture
{
    static JumpPlayerContrller Player => Get<JumpPlayerContrller>("Player");
    static Transform PlayerAt => Obj("Player").transform;
    /// <summary>
    /// Piles named Pile0 onward are those the scene starts with; a spawned pile is named
    /// WoodenPile0, as the landing test shows.
    /// </summary>
    static WoodenPileContrller Pile(int i) => Get<WoodenPileContrller>("Pile" + i);
    static JumpGameStatusManager.GameState State => JumpGameStatusManager.Instance.gamestate;
    static int Diamonds => JumpDatatManager.Instance.DiamondNumber;

    static void Open()
    {
        Load("JumpGame");
        Engine.Frame();
    }

    static void Play()
    {
        Open();
        Engine.Press("Start");
        Engine.Press("Tap");
    }

    static void Fall()
    {
        // x 2 is wide of the piles, which sit within x -1 to 1 in these tests, so the next landing
        // misses.
        PlayerAt.position = new Vector3(2, PlayerAt.position.y, PlayerAt.position.z);
        Until(() => State == JumpGameStatusManager.GameState.GAMEOVER);
    }

    [Fact]
    public void LaunchHidesTheSplashAndAsksForSixtyFps()
    {
        Open();
        // The frame rate is asked for at once, but HideSplash is called only after 30 more frames
        // past Open's, and then the HideSlaph object is gone.
        Assert.Equal(60, Application.targetFrameRate);
        Engine.Frames(30);
        Assert.False(Said("android: HideSplash"));
        Engine.Frame();
        Assert.True(Said("android: HideSplash"));
        Assert.Null(Obj("HideSlaph"));
    }

    [Fact]
    public void TheMenuShowsDiamondsSwitchesSoundAndPaysTheAdTwiceADay()
    {
        // Diamonds set before the load appear on the menu, with the menu music playing.
        JumpDatatManager.Instance.DiamondNumber = 5;
        Open();
        Assert.Equal("5", Text("Diamonds"));
        Assert.True(Said("sound: menuMusic"));
        // Sound sets ISOPENBGM to 2 with sprite sound1 and stops the music; a second press gives 1
        // and sound0.
        Engine.Press("Sound");
        Assert.Equal((2, "sound1"), (PlayerPrefs.GetInt("ISOPENBGM"), Get<UnityEngine.UI.Image>("SoundIcon").sprite.name));
        Assert.True(Said("sound: stop menuMusic"));
        Engine.Press("Sound");
        Assert.Equal((1, "sound0"), (PlayerPrefs.GetInt("ISOPENBGM"), Get<UnityEngine.UI.Image>("SoundIcon").sprite.name));
        // Each ad claim pays 35 diamonds with a video: 5 becomes 40 with one claim left, then 75
        // with none, which hides the Ad button.
        Engine.Press("Ad");
        Assert.Equal(("40", 1), (Text("Diamonds"), TimeManager.instance.ADGetNumber));
        Assert.True(Active("Ad") && Said("android: showVideoStatic"));
        Engine.Press("Ad");
        Assert.Equal((75, 0), (Diamonds, PlayerPrefs.GetInt("ADGETNUMBER")));
        Assert.False(Active("Ad"));
    }

    [Theory]
    [InlineData(true, 2, true)]
    [InlineData(false, 1, false)]
    public void DailyClaimsComeBackOnANewDay(bool newDay, int claims, bool showAdButton)
    {
        // DATETIMEDATA holds a day as year × 10000 + month × 100 + day. An old stored day resets
        // the claims to 2 and turns the ad button flag on; today's date keeps the one claim left
        // and the flag off.
        PlayerPrefs.SetInt("DATETIMEDATA", newDay ? 20000101 : DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day);
        PlayerPrefs.SetInt("ADGETNUMBER", 1);
        PlayerPrefs.SetInt("ISSHOWADBUTTON", 0);
        Open();
        Assert.Equal(claims, TimeManager.instance.ADGetNumber);
        Assert.Equal(showAdButton ? 1 : 0, PlayerPrefs.GetInt("ISSHOWADBUTTON"));
        Assert.Equal(showAdButton, SDK_Manager.instance.IsShow);
        // SetIsShowADButton writes the pref and SDK_Manager's IsShow together.
        TimeManager.instance.SetIsShowADButton(newDay ? 0 : 1);
        Assert.Equal(newDay ? 0 : 1, PlayerPrefs.GetInt("ISSHOWADBUTTON"));
        Assert.Equal(!newDay, SDK_Manager.instance.IsShow);
    }

    [Fact]
    public void StartCentresThePilesAndPlacesThePlayerThenTapPlays()
    {
        Open();
        // Pile 1 is made a moving pile, off centre, so that Start's reset shows: it returns to x 0
        // and stops moving.
        Pile(1).isMoveType = true;
        Pile(1).transform.position = new Vector3(0.5f, 0, 2);
        Engine.Press("Start");
        Assert.True(Said("android: showBannerStatic"));
        Assert.Equal((0f, false), (Pile(1).transform.position.x, Pile(1).isMoveType));
        // The player stands on the first pile's spawn point with 2 revivals and score 0, the
        // prompt waiting for Tap.
        Assert.Equal(Pile(0).spawnPoint.position, PlayerAt.position);
        Assert.Equal((2, "0"), (KeyWord.instance.RevivalNumber, Text("Score")));
        Assert.True(Active("GamePanel") && Active("Prompt"));
        Assert.False(Active("Menu"));
        Engine.Press("Tap");
        Assert.Equal(JumpGameStatusManager.GameState.GAME, State);
        Assert.False(Active("Prompt"));
    }

    [Fact]
    public void EachLandingAimsAtTheNextPileScoresAndSpawnsOne()
    {
        Play();
        // The first landing scores 2 with a 0.6 s flight and plays jump0; the pile left behind
        // leaves the list, and a new one, WoodenPile0, appears at z 12 within x -1 to 1.
        Until(() => Player.score > 0);
        Assert.Equal((0.6f, 2, "+2"), (Player.time, Player.score, Text("GetPoint")));
        Assert.True(Active("ComboPanel") && Said("sound: jump0"));
        Assert.DoesNotContain(Pile(0), WoodenPileManager.instance.woodenPileList);
        Transform spawned = Obj("WoodenPile0").transform;
        Assert.Equal(12, spawned.position.z);
        Assert.InRange(spawned.position.x, -1, 1);
        // The second landing, on pile 1 near z 2, chains the combo to 2 with jump1, and the old
        // pile object is destroyed within a second.
        Until(() => Player.score > 2);
        Assert.InRange(PlayerAt.position.z, 2, 2.4f);
        Assert.Equal("连击数： x2", Text("Combo"));
        Assert.True(Said("sound: jump1"));
        Until(() => Obj("Pile0") == null, 1);
    }

    [Fact]
    public void FlightTimeShortensByScoreBand()
    {
        Play();
        // Each step sets the score at a band edge and waits for the next landing, which recomputes
        // the flight time: 0.6 s below 200, 0.5 from 200, 0.45 from 400 and 0.4 from 500.
        foreach ((int score, float time) in new[] { (199, 0.6f), (200, 0.5f), (400, 0.45f), (500, 0.4f) })
        {
            Player.score = score;
            Until(() => Player.score != score);
            Assert.Equal(time, Player.time);
        }
    }

    [Fact]
    public void CentredLandingsChainTheComboAndAnyOtherResetsIt()
    {
        Play();
        // Centred landings score 2 and then 4 (totals 2, 6); landing 0.3 aside scores 1 (7) and
        // resets the combo, so the next centred landing is back to 2 (9) and the combo ends at 1.
        foreach ((float x, int score) in new[] { (0f, 2), (0f, 6), (0.3f, 7), (0f, 9) })
        {
            PlayerAt.position = new Vector3(x, PlayerAt.position.y, PlayerAt.position.z);
            Until(() => Player.score == score, 1);
        }
        Assert.Equal(1, Player.combo);
    }

    [Fact]
    public void DraggingSteersByTheDragSinceTheLastFrame()
    {
        Play();
        // A 50 px drag moves the player 0.5 across, 0.01 per pixel; moves after MouseUp do not
        // steer.
        Engine.MouseDown(100);
        Engine.MouseMove(150);
        Engine.Frames(2);
        Assert.Equal(0.5f, PlayerAt.position.x, 3);
        Engine.MouseUp();
        Engine.MouseMove(300);
        Engine.Frames(2);
        Assert.Equal(0.5f, PlayerAt.position.x, 3);
    }

    [Fact]
    public void CameraBackdropRoadAndMovingPilesFollowThePlay()
    {
        Open();
        // SpwanItem is private; invoked with these arguments it makes pile 5 sway, and over 240
        // frames its x covers exactly -1 to 1.
        typeof(WoodenPileContrller).GetMethod("SpwanItem", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Pile(5), new object[] { 100, 0 });
        float low = 0, high = 0;
        for (int i = 0; i < 240; i++)
        {
            Engine.Frame();
            low = Math.Min(low, Pile(5).transform.position.x);
            high = Math.Max(high, Pile(5).transform.position.x);
        }
        Assert.Equal((-1f, 1f), (low, high));
        Engine.Press("Start");
        Engine.Press("Tap");
        // A second into the run, the camera trails the player by 5 on z and the backdrop leads it
        // by 20.
        Engine.Wait(1);
        Transform camera = Obj("Camera").transform;
        Assert.Equal(PlayerAt.position.z - 5, camera.position.z, 3);
        Assert.Equal(PlayerAt.position.z + 20, Obj("Backdrop").transform.position.z, 3);
        // With the player at x 3 the camera follows only as far as x 1; at z 20 the first road
        // piece is gone and the new one sits at 18.18 × 3 = 54.54.
        PlayerAt.position = new Vector3(3, 1, 20);
        Engine.Frame();
        Assert.Equal(1, camera.position.x);
        Assert.Null(Obj("Road0"));
        Assert.Equal(18.18f * 3, Obj("Road(Clone)").transform.position.z, 3);
    }

    [Fact]
    public void ADiamondOnThePathIsCollected()
    {
        Play();
        // A diamond at pile 1's second spawn point lies on the path and is collected within 2 s,
        // with its sound; the object is gone a frame later.
        UnityEngine.Object.Instantiate(Pile(1).Diamond, Pile(1).DiamondOrObstacleSpwanPoint[1]);
        Until(() => Diamonds == 1, 2);
        Assert.True(Said("sound: diamond"));
        Engine.Frame();
        Assert.Null(Obj("Diamond(Clone)"));
    }

    /// <summary>Drags 20 px a frame until the player is at least 0.2 aside, toward the obstacle on that side.</summary>
    static void Steer(int direction)
    {
        int px = 0;
        Engine.MouseDown(px);
        while (PlayerAt.position.x * direction < 0.2f) Engine.MouseMove(px += 20 * direction);
        Engine.MouseUp();
    }

    [Theory]
    [InlineData(0, -1)]
    [InlineData(1, 1)]
    public void AnObstacleEndsAnOffCentreRunAndPushesThePlayerAwayAndARevivalStandsClearOfIt(int side, int direction)
    {
        // Side 0 is reached by steering left (-1) and side 1 by steering right; the obstacle ends
        // the run and throws the player toward the side steered to.
        Play();
        UnityEngine.Object.Instantiate(Pile(1).obstacleList[0], Pile(1).DiamondOrObstacleSpwanPoint[side]);
        Steer(direction);
        Until(() => State == JumpGameStatusManager.GameState.GAMEOVER, 2);
        Assert.Equal(direction, Math.Sign(Get<Rigidbody>("Player").velocity.x));
        Assert.True(Said("sound: obstacle") && Active("RevivalPanel"));
        Engine.Wait(1);
        // After a video revival the player stands on pile 1's spawn point, the obstacle is not hit
        // again, and the next landing brings the score to 3.
        Engine.Press("ADRevival");
        Engine.Wait(1);
        Assert.Equal(Pile(1).spawnPoint.position, PlayerAt.position);
        Assert.Equal(1, Count("sound: obstacle"));
        Assert.True(Active("GamePanel"));
        Engine.Press("Tap");
        Until(() => Player.score == 3, 2);
    }

    [Fact]
    public void AnObstacleEndWithNoRevivalLeftShowsAndKeepsThatRunsScore()
    {
        // A record of 1 is there to be beaten; with no revivals left, the obstacle goes straight
        // to the results.
        JumpDatatManager.Instance.HistroyRecord = 1;
        Play();
        KeyWord.instance.RevivalNumber = 0;
        UnityEngine.Object.Instantiate(Pile(2).obstacleList[1], Pile(2).DiamondOrObstacleSpwanPoint[0]);
        // The obstacle sits on pile 2, so the player lands centred twice (2 + 4 = 6) before
        // steering into it.
        Until(() => Player.score == 6, 2);
        Steer(-1);
        Until(() => State == JumpGameStatusManager.GameState.GAMEOVER, 2);
        Assert.True(Active("ResultPanel"));
        Assert.Equal((6, "6"), (JumpDatatManager.Instance.HistroyRecord, Text("NowScore")));
    }

    [Fact]
    public void FallingEndsTheRunOnceAndRevivalCostsTwentyDiamondsOrAVideo()
    {
        Play();
        // The first fall plays its sound once and offers revival, not results.
        Until(() => Player.score == 2);
        Fall();
        Assert.Equal(1, Count("sound: falling"));
        Assert.True(Active("RevivalPanel"));
        Assert.False(Active("ResultPanel"));
        // 19 diamonds are one short of the 20 a revival costs: LessDiamond shows and is gone by
        // 1.5 s, and nothing is taken.
        JumpDatatManager.Instance.DiamondNumber = 19;
        Engine.Press("CoinsRevival");
        Assert.True(Active("LessDiamond"));
        Engine.Wait(1.5f);
        Assert.False(Active("LessDiamond"));
        Assert.Equal(19, Diamonds);
        // At 20 the revival takes them all, leaves 1 revival and the score of 2, and puts the
        // player on the first pile still in the list.
        JumpDatatManager.Instance.DiamondNumber = 20;
        Engine.Press("CoinsRevival");
        Assert.Equal((0, 1, 2), (Diamonds, KeyWord.instance.RevivalNumber, Player.score));
        Assert.Equal(WoodenPileManager.instance.woodenPileList[0].spawnPoint.position, PlayerAt.position);
        Assert.True(Active("GamePanel"));
        Engine.Press("Tap");
        Fall();
        // The video revival uses the last one; a third fall then shows the results, records 2 and
        // calls the interstitial.
        Engine.Press("ADRevival");
        Assert.Equal(0, KeyWord.instance.RevivalNumber);
        Assert.True(Said("android: showVideoStatic"));
        Engine.Press("Tap");
        Fall();
        Assert.True(Active("ResultPanel"));
        Assert.Equal((2, "2"), (JumpDatatManager.Instance.HistroyRecord, Text("NowScore")));
        Assert.True(Said("android: showInsertStatic"));
    }

    [Fact]
    public void ALowerScoreLeavesTheRecord()
    {
        // A run of 2 leaves a record of 100 untouched; Skip passes over the revival offer.
        JumpDatatManager.Instance.HistroyRecord = 100;
        Play();
        Until(() => Player.score == 2);
        Fall();
        Engine.Press("Skip");
        Assert.Equal((100, "100", "2"), (JumpDatatManager.Instance.HistroyRecord, Text("Record"), Text("NowScore")));
    }

    [Fact]
    public void ReturnGoesToTheMenuAndAgainStartsARunAtOnce()
    {
        // Return goes back to the menu and closes the banner; Again reloads the scene and starts a
        // run at once, with KeyWord's jumpAgain cleared. Subtracting the opening load leaves the
        // two loads made by Return and Again.
        Play();
        Fall();
        Engine.Press("Skip");
        Engine.Press("Return");
        Engine.Frames(2);
        Assert.True(Said("android: closeBannerStatic"));
        Assert.True(Active("Menu"));
        Engine.Press("Start");
        Engine.Press("Tap");
        Fall();
        Engine.Press("Skip");
        Engine.Press("Again");
        Engine.Frames(2);
        Assert.Equal(2, Count("scene: JumpGame") - 1);
        Assert.True(Active("GamePanel"));
        Assert.False(Active("Menu"));
        Assert.False(KeyWord.instance.jumpAgain);
    }

    [Fact]
    public void EscapeLeavesEachPanelItsOwnWay()
    {
        // From the revival panel Escape returns to the menu and closes the banner; from the game
        // panel before the first tap it does the same; from the menu it leaves for the Lobby.
        Play();
        Fall();
        Engine.Key(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(1, Count("android: closeBannerStatic"));
        Assert.True(Active("Menu"));
        Engine.Press("Start");
        Engine.Key(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(2, Count("android: closeBannerStatic"));
        Assert.True(Active("Menu"));
        Engine.Key(KeyCode.Escape);
        Assert.Equal("Lobby", Scene);
    }

    [Fact]
    public void RollingCoversTheSwitchToTheRollingGame()
    {
        // Rolling shows the Transition cover first; on the next frame the active scene is Main001.
        Open();
        Engine.Press("Rolling");
        Assert.True(Active("Transition"));
        Engine.Frame();
        Assert.Equal("Main001", Scene);
    }
}
