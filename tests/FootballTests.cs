/*
 * Plays the football kick scene through the engine's frame, click, key and button helpers and
 * asserts what a player sees: offline coin payouts, the HUD, the run-up and kick with its perfect
 * streak, the flight, the end panel's reward and target, escape, the sound buttons and bounciness.
 * Open writes LastTime the given minutes before Now and loads Game, so each test chooses the
 * offline gap. Tests that change PlayerData after a load run a frame before reading the HUD.
 * Kick's timing decides between a perfect kick and a miss, and Until lets the run play out in
 * whole frames.
 */
using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The football kick: the Game scene as the example builds it.</summary>
public class FootballTests : Fixture
{
    /// <summary>
    /// Minutes counted from the start of the year, in the same units as LastTime: day 10 at 13:05
    /// gives 10 × 1440 + 13 × 60 + 5 = 15185.
    /// </summary>
    static float Now => DateTime.Now.DayOfYear * 1440 + DateTime.Now.Hour * 60 + DateTime.Now.Minute;
    static Rigidbody Ball => Get<Rigidbody>("Ball");
    static Football Football => Get<Football>("Ball");
    /// <summary>
    /// The Kicker animator's State integer, 0 until a script sets it; the kick tests expect 1
    /// during the run-up and 2 once the kick is made.
    /// </summary>
    static int State => Get<Animator>("Kicker").integers.TryGetValue("State", out int s) ? s : 0;

    /// <summary>
    /// Runs one frame after the load so the offline panel or welcome sound is settled before the
    /// test reads it.
    /// </summary>
    static void Open(float minutesAway)
    {
        PlayerPrefs.SetFloat("LastTime", Now - minutesAway);
        Load("Game");
        Engine.Frame();
    }

    /// <summary>A tap 30 frames after the load finds the pointer straight ahead; one at once misses, and the ball
    /// comes to rest across the seam of two pieces of ground.</summary>
    static void Kick(bool perfect)
    {
        // A perfect kick waits 28 frames after Open's frame for the pointer to come round; a miss
        // clicks at once.
        Engine.Frames(perfect ? 28 : 0);
        Engine.Click();
    }

    [Fact]
    public void OfflineCoinsArePaidOnceOrDoubledByTheVideo()
    {
        // The balance starts at 500; 135 minutes away at the first offline level offers 500, or
        // 1000 doubled.
        Open(135);
        Assert.True(Active("OffCoinPanel"));
        Assert.Equal(("500", "1000"), (Text("OffCoin"), Text("OffCoinDouble")));
        Engine.Press("GetOff");
        // GetOff pays the single amount, 500 + 500 = 1000, and closes the panel.
        Assert.Equal(1000, PlayerData.Instance.Coin);
        Assert.False(Active("OffCoinPanel"));
        PlayerData.Instance.OfflineLevel = 2;
        Open(135);
        // Offline level 2 turns the same 135 minutes into 650.
        Assert.Equal("650", Text("OffCoin"));
        Engine.Press("DoubleOff");
        // DoubleOff pays 2 × 650, giving 1000 + 1300 = 2300, and calls the video.
        Assert.Equal(2300, PlayerData.Instance.Coin);
        Assert.True(Said("android: showVideoStatic"));
        // Collecting stamps LastTime with the current minute, so the next visit counts from here.
        Assert.Equal(Now, PlayerPrefs.GetFloat("LastTime"));
    }

    [Theory]
    [InlineData(30, null)]
    [InlineData(31, "100")]
    [InlineData(130, "400")]
    [InlineData(131, "500")]
    public void OfflineCoinsStartAfterThirtyMinutesInHalfHourSteps(float minutes, string coins)
    {
        // Exactly 30 minutes pays nothing and plays the welcome sound instead; one more minute
        // pays 100, and the 130 and 131 cases mark where the payout steps from 400 to 500.
        Open(minutes);
        Assert.Equal(coins != null, Active("OffCoinPanel"));
        Assert.Equal(coins == null, Said("sound: welcome"));
        if (coins != null) Assert.Equal(coins, Text("OffCoin"));
    }

    [Fact]
    public void EnteringFromTheLobbyPaysNothing()
    {
        Load("Lobby");
        Engine.Frame();
        // The load asked for by Start happens at the end of the frame, so two frames pass before
        // the scene is checked.
        Engine.Press("Start");
        Engine.Frames(2);
        Assert.Equal("Game", Scene);
        // Entering through the lobby shows no offline panel, and the balance stays at the starting
        // 500.
        Assert.False(Active("OffCoinPanel"));
        Assert.Equal(500, PlayerData.Instance.Coin);
    }

    [Fact]
    public void TheHudShowsLevelsCostsDistanceCoinsAndTarget()
    {
        Open(0);
        // The HUD refreshes on the next frame: power level 3 costs 288 and speed at level 1 costs
        // 200; distance starts at 0 against a 300 target.
        PlayerData.Instance.PowerLevel = 3;
        Engine.Frame();
        Assert.Equal(("3", "288", "1", "200"), (Text("PowerLevel"), Text("PowerCost"), Text("SpeedLevel"), Text("SpeedCost")));
        Assert.Equal(("0", "500", "300"), (Text("Distance"), Text("Coin"), Text("Target")));
        // Moving the ball to z 150 reads as 150 distance and fills the progress slider to 150 /
        // 300 = 0.5.
        Ball.transform.position = new Vector3(0, 0.5f, 150);
        Engine.Frame();
        Assert.Equal("150", Text("Distance"));
        Assert.Equal(0.5f, Get<Slider>("Progress").value);
    }

    [Fact]
    public void ATapRunsUpAndKicksOnce()
    {
        Open(0);
        PlayerData.Instance.PowerLevel = 2;
        // A perfect tap starts the run-up (State 1) and shows the first streak step, 150 with the
        // perfect0 sprite.
        Kick(true);
        Assert.Equal(1, State);
        Assert.True(Active("PerfectTips"));
        Assert.Equal(("150", "perfect0"), (Text("PerfectText"), Get<Image>("PerfectImage").sprite.name));
        Until(() => State == 2);
        // The ball stays still for 0.55 s after State turns 2, then leaves.
        Engine.Wait(0.55f);
        Assert.Equal(Vector3.zero, Ball.velocity);
        Until(() => Ball.velocity != Vector3.zero);
        // Power level 2 and the 150 perfect give a speed of 1 + 150 × 1.09 / 3 = 55.5, aimed 30°
        // up, since the unit vector's y is 0.5.
        Assert.Equal(1 + 150 * 1.09f / 3, Ball.velocity.magnitude, 3);
        Assert.Equal(0.5f, Ball.velocity.normalized.y, 3);
        Assert.True(Said("sound: perfectKick"));
        Assert.False(Active("PerfectTips"));
        // A second tap after the kick adds no second kick sound.
        Engine.Click();
        Engine.Wait(2);
        Assert.Equal(1, Count("sound: perfectKick") + Count("sound: kick"));
    }

    [Fact]
    public void PerfectStreaksRaiseTheMultiplierAndAMissResetsIt()
    {
        // Perfect kicks on successive loads raise the shown multiplier through 150, 200, 300 and
        // 400; the streak survives each reload, and Fixture clears Manager's static perfectCount
        // only between tests.
        foreach (string expected in new[] { "150", "200", "300", "400" })
        {
            Open(0);
            Kick(true);
            Assert.Equal(expected, Text("PerfectText"));
        }
        Open(0);
        // A miss shows no perfect tips, and the next perfect kick restarts at 150.
        Kick(false);
        Assert.False(Active("PerfectTips"));
        Open(0);
        Kick(true);
        Assert.Equal("150", Text("PerfectText"));
    }

    [Fact]
    public void TheBallFliesInItsSkinOverRecycledGroundAndThroughADoor()
    {
        // Loaded without Open, so no LastTime is stored; the skin for SelectedId 2 shows after one
        // frame and skin 0 is hidden.
        Load("Game");
        PlayerData.Instance.SelectedId = 2;
        Engine.Frame();
        Assert.True(Active("BallSkin2"));
        Assert.False(Active("BallSkin0"));
        Kick(true);
        Until(() => Ball.transform.position.y > 10);
        // A ball lifted 500 higher is held at a height of 300 on the next frame.
        Ball.transform.position += new Vector3(0, 500, 0);
        Engine.Frame();
        Assert.Equal(300, Ball.transform.position.y);
        Ball.transform.position -= new Vector3(0, 290, 0);
        // Once the ball passes z 351, the first ground piece has been moved ahead to z 900.
        Until(() => Ball.transform.position.z > 351);
        Assert.Equal(900, Obj("Map0").transform.position.z);
        Until(() => Active("InDoorTips"));
        // Flying through a door raises extraTimes to 1 and shows InDoorTips, which is gone within
        // half a second.
        Assert.Equal(1, Football.extraTimes);
        Engine.Wait(0.5f);
        Assert.False(Active("InDoorTips"));
    }

    [Fact]
    public void AfterASecondOnTheGroundTheEndPanelShowsTheReward()
    {
        Open(0);
        Kick(false);
        // The end panel opens a second after the missed ball settles; the reward is 0.72 coins a
        // metre rounded, so 400 m reads 288, and the extra reward multiplies that by extraTimes.
        Until(() => Active("EndPanel"));
        float distance = Football.distance;
        Assert.InRange(distance, 300, 500);
        int coins = Mathf.RoundToInt(distance * 0.72f);
        Assert.Equal(coins.ToString(), Text("Reward"));
        Assert.Equal((coins * (int)Football.extraTimes).ToString(), Text("ExtraReward"));
        Assert.InRange(int.Parse(Text("HitPercent")), 10, 20);
        Assert.True(Get<Text>("TargetTips").enabled);
        // The next target is set 2000 beyond the distance reached, the ball is made kinematic, and
        // an interstitial ad follows once, a second later.
        Assert.Equal(distance + 2000, PlayerData.Instance.TargetDistance);
        Assert.True(Ball.isKinematic);
        Engine.Wait(1);
        Assert.Equal(1, Count("android: showInsertStatic"));
    }

    [Fact]
    public void HitBandsEdgesAndTheTargetBonus()
    {
        Open(0);
        // Hit-percent bands at their edges: under 150 gives 0 to 5, 150 starts 5 to 10, and 7000
        // or more is 99.
        foreach ((float d, int low, int high) in new[] { (149f, 0, 5), (150f, 5, 10), (6999f, 95, 99), (7000f, 99, 99) })
        {
            Football.distance = d;
            Manager.Instance.EndGame();
            Assert.InRange(int.Parse(Text("HitPercent")), low, high);
        }
        // 299 falls short of a 300 target; exactly 300 reaches it and raises the target to 300 +
        // 2000 = 2300.
        PlayerData.Instance.TargetDistance = 300;
        Football.distance = 299;
        Manager.Instance.EndGame();
        Assert.False(Get<Text>("TargetTips").enabled);
        Football.distance = 300;
        Manager.Instance.EndGame();
        Assert.True(Get<Text>("TargetTips").enabled);
        Assert.Equal(2300, PlayerData.Instance.TargetDistance);
        Engine.Press("Get");
        // Get then pays 300 × 0.72 = 216 twice over.
        Assert.Equal(500 + 216 * 2, PlayerData.Instance.Coin);
    }

    [Fact]
    public void CollectingPaysAllExtrasOrTwiceByVideoThenReloads()
    {
        Open(0);
        Kick(true);
        // With extraTimes 1 and 100 m the reward is 72; Get twice and then Double pay 72 + 72 +
        // 108 in all, and one reload of Game follows after 0.6 s.
        Football.extraTimes = 1;
        Football.distance = 100;
        Manager.Instance.EndGame();
        Engine.Press("Get");
        Engine.Press("Get");
        Engine.Press("Double");
        Assert.Equal(500 + 72 + 72 + 108, PlayerData.Instance.Coin);
        Engine.Wait(0.6f);
        Assert.Equal(2, Count("scene: Game"));
        Engine.Frame();
        // On the reloaded scene Double pays 2 × 72 only once, though pressed twice, with a single
        // video, and reloads again.
        Football.distance = 100;
        Manager.Instance.EndGame();
        Engine.Press("Double");
        Engine.Press("Double");
        Assert.Equal(752 + 72 * 2, PlayerData.Instance.Coin);
        Assert.Equal(1, Count("android: showVideoStatic"));
        Engine.Wait(0.6f);
        Assert.Equal(3, Count("scene: Game"));
    }

    [Fact]
    public void EscapeGoesToTheLobbyWithTheNativeAd()
    {
        Open(0);
        // Escape goes straight to the Lobby and calls the native ad.
        Engine.Key(KeyCode.Escape);
        Assert.Equal("Lobby", Scene);
        Assert.True(Said("android: showNativeStatic"));
    }

    [Fact]
    public void TheSoundButtonsMuteAndTheStateIsKept()
    {
        Open(0);
        Assert.False(Active("AudioOn"));
        // AudioOff mutes the listener, saves GameMusic 0 and swaps in the AudioOn button.
        Engine.Press("AudioOff");
        Assert.Equal((0f, 0), (AudioListener.volume, PlayerPrefs.GetInt("GameMusic")));
        Assert.True(Active("AudioOn"));
        // The volume is put back by hand; the reload reads the saved 0 and mutes again, so the
        // welcome sound, printed only at volume above 0, is counted once, from the first load.
        AudioListener.volume = 1;
        Open(0);
        Assert.Equal((0f, 1), (AudioListener.volume, Count("sound: welcome")));
        Engine.Press("AudioOn");
        Assert.Equal((1f, 1), (AudioListener.volume, PlayerPrefs.GetInt("GameMusic")));
    }

    [Theory]
    [InlineData(1, 0.4f)]
    [InlineData(200, 0.8f)]
    public void BouncinessGrowsWithItsLevelUpToTheCap(int level, float bounciness)
    {
        // Bounciness is checked once the ball moves: 0.4 at level 1, while level 200 stops at the
        // 0.8 cap.
        Open(0);
        PlayerData.Instance.BouncinessLevel = level;
        Kick(false);
        Until(() => Ball.velocity != Vector3.zero);
        Assert.Equal(bounciness, Get<SphereCollider>("Ball").material.bounciness, 3);
    }
}
