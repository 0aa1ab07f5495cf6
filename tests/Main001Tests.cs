/*
 * Checks the Main001 scene's thorn paths, following camera, time-driven vertex colours, kick and
 * diamond skin unlocks. It also covers the SDK_Manager singleton with its android calls and the
 * IsSameOrSubclassOf extension. Each test loads Main001 and runs one frame first. Helpers sample
 * thorn waypoints frame by frame and bundle the checks for an equipped skin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The Main001 scene as the example builds it, the SDK calls and the public helper.</summary>
public class Main001Tests : Fixture
{
    public Main001Tests()
    {
        Load("Main001");
        Engine.Frame();
    }

    /// <summary>The waypoints the thorn lands on, in order, one a fixed step.</summary>
    static List<int> Arrivals(string name, int points, float seconds)
    {
        // The thorn is sampled over seconds*60 frames. A waypoint is recorded when the thorn's
        // local position equals it exactly, and an immediate repeat is skipped, so a pause at a
        // point counts once.
        Transform thorn = Obj(name + "Thorn").transform;
        var seen = new List<int>();
        for (int f = 0; f < seconds * 60; f++)
        {
            Engine.Frame();
            for (int i = 1; i <= points; i++)
                if (thorn.localPosition == Obj(name + "Point" + i).transform.localPosition && (seen.Count == 0 || seen[^1] != i)) seen.Add(i);
        }
        return seen;
    }

    [Fact]
    public void ThornsGoOutTurnAtTheLastPointAndLoopFromTheFirst()
    {
        // The path ping-pongs. Five points give 1 up to 5, back down to 1, then 2, 3 again.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 4, 3, 2, 1, 2, 3 }, Arrivals("Thorns5", 5, 6).Take(11));
        Load("Main001");
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 7, 6, 5, 4, 3, 2, 1, 2, 3 }, Arrivals("Thorns8", 8, 6).Take(17));
    }

    [Fact]
    public void TheCameraEasesTowardItsTargetAndLooksAtIt()
    {
        Transform camera = Obj("Camera").transform, ball = Obj("Football").transform;
        Vector3 from = camera.position;
        Engine.Frame();
        // One frame moves the camera 25/60 of the way toward a spot 3 up and 6 behind the ball,
        // facing it.
        Assert.Equal(Vector3.Lerp(from, ball.position + new Vector3(0, 3, -6), 25f / 60), camera.position);
        Assert.Equal((ball.position - camera.position).normalized, camera.forward);
        // Destroy takes effect at the end of the frame, so a frame passes before the snapshot.
        // Without a ball the camera stays put.
        UnityEngine.Object.Destroy(ball.gameObject);
        Engine.Frame();
        from = camera.position;
        Engine.Frame();
        Assert.Equal(from, camera.position);
    }

    [Fact]
    public void ColoursFollowTimeAndDistance()
    {
        Engine.Frame();
        float t = Time.timeSinceLevelLoad;
        // Channels are the absolute sine of time scaled by 1, 0.45 or 1.2 plus d. ColorQuad uses d
        // = 5/3 throughout, and VertexQuad uses each vertex's distance from its origin.
        Func<float, Color> colour = d => new Color(Mathf.Abs(Mathf.Sin(t + d)), Mathf.Abs(Mathf.Sin(t * 0.45f + d)), Mathf.Abs(Mathf.Sin(t * 1.2f + d)));
        Assert.All(Get<MeshFilter>("ColorQuad").mesh.colors, c => Assert.Equal(colour(5f / 3), c));
        Mesh mesh = Get<MeshFilter>("VertexQuad").mesh;
        Assert.Equal(mesh.vertices.Select(v => colour(v.magnitude)), mesh.colors);
    }

    [Fact]
    public void ATapSendsTheKickerIntoTheBallWhichFliesUpAndAside()
    {
        Engine.Click();
        Assert.Equal(new Vector3(0, 0, 20), Get<Rigidbody>("Kicker").velocity);
        Rigidbody ball = Get<Rigidbody>("Football");
        Until(() => ball.velocity != Vector3.zero, 1);
        Assert.Equal(151, ball.velocity.magnitude, 3);
        Assert.Equal(0.4f, Get<SphereCollider>("Football").material.bounciness);
        // The sideways angle stays within 30 degrees and y is 0.5 times its cosine. Straight
        // ahead, d is (0, 0.5, 0.866), a 30-degree climb.
        Vector3 d = ball.velocity.normalized;
        float aside = (float)Math.Asin(d.x);
        Assert.InRange(aside, -30 * Mathf.Deg2Rad, 30 * Mathf.Deg2Rad);
        Assert.Equal(0.5f * Math.Cos(aside), d.y, 3);
    }

    [Fact]
    public void TheSoundButtonPlaysItsClip()
    {
        Engine.Press("PlaySfx");
        Assert.True(Said("sound: sfx"));
    }

    static float Alpha(string name) => Get<CanvasGroup>(name).alpha;

    /// <summary>
    /// An equipped skin is saved as UseSkinID, has its toggle on and sets the Player material to
    /// skin plus id. It also sets the particle colour, orange by default, shows the skin panel and
    /// hides the unlock panel.
    /// </summary>
    void AssertEquipped(int id = 3, string panel = "", Color? colour = null)
    {
        Assert.Equal((id, true, "skin" + id), (PlayerPrefs.GetInt("UseSkinID"), Get<Toggle>("SkinToggle" + panel).isOn, Get<MeshRenderer>("Player").material.name));
        Assert.Equal(colour ?? new Color(1, 0.5f, 0), Get<ParticleSystem>("Player").main.startColor.color);
        Assert.Equal((1f, 0f), (Alpha("SkinPanel"), Alpha("UnlockPanel" + panel)));
    }

    [Fact]
    public void ALockedSkinIsBoughtWithDiamondsAndEquipped()
    {
        // Skin 3 costs 20 diamonds, so 25 leaves 5 and the unlocked count goes from 1 to 2. A
        // second Use charges nothing.
        JumpDatatManager.Instance.DiamondNumber = 25;
        Engine.Press("Use");
        Assert.Equal((5, 1), (JumpDatatManager.Instance.DiamondNumber, PlayerPrefs.GetInt("Skin3")));
        Assert.Equal("2", Text("UnlockedSkins"));
        AssertEquipped();
        Engine.Press("Use");
        Assert.Equal(5, JumpDatatManager.Instance.DiamondNumber);
    }

    [Fact]
    public void TooFewDiamondsOnlyShowTheToast()
    {
        // At 19 diamonds only the toast shows, fading within a second, and nothing is spent or
        // saved.
        JumpDatatManager.Instance.DiamondNumber = 19;
        Engine.Press("Use");
        Assert.Equal((1f, 1f), (Alpha("Toast"), Alpha("UnlockPanel")));
        Engine.Wait(1);
        Assert.Equal(0, Alpha("Toast"));
        Assert.Equal((19, false, "1"), (JumpDatatManager.Instance.DiamondNumber, PlayerPrefs.HasKey("Skin3"), Text("UnlockedSkins")));
    }

    [Fact]
    public void AnUnlockedSkinIsEquippedForNothingAndOkClosesThePanel()
    {
        // An unlocked skin is equipped for free, with no Skin5 key written.
        Engine.Press("UseUnlocked");
        Assert.Equal((0, "1", false), (JumpDatatManager.Instance.DiamondNumber, Text("UnlockedSkins"), PlayerPrefs.HasKey("Skin5")));
        AssertEquipped(5, "Unlocked", new Color(0, 0.5f, 1));
        Load("Main001");
        Engine.Frame();
        Engine.Press("OK");
        Assert.Equal((1f, 0f), (Alpha("SkinPanel"), Alpha("UnlockPanel")));
    }

    [Fact]
    public void EveryAdCallReachesAndroidAndOneSdkManagerLasts()
    {
        SDK_Manager sdk = SDK_Manager.instance;
        Load("Lobby");
        Engine.Frame();
        // The manager survives the Lobby load as the single SDK_Manager object.
        Assert.Same(sdk, SDK_Manager.instance);
        Assert.Single(Engine.objects, o => o.name == "SDK_Manager");
        ADManager ads = Get<ADManager>("ADManager");
        foreach (Action call in new Action[] { sdk.ShowBanner, sdk.ShowInsert, sdk.ShowNative, sdk.ShowNativeHall, sdk.ShowVideoStatic, sdk.CloseBanner,
            sdk.OnPressBack, sdk.GetModuleFlag, () => sdk.SendEvent("level"), () => sdk.PayPlatform("order1", "coins", "", 6, 1), sdk.Login, ads.ShowBanner, ads.ShowInsert, ads.ShowNative, ads.ShowNativeHall, ads.ShowVideoStatic,
            ads.CloseBanner, ads.OnPressBack })
        {
            int lines = Engine.Output.Count(l => l.StartsWith("android: "));
            call();
            Assert.Equal(lines + 1, Engine.Output.Count(l => l.StartsWith("android: ")));
        }
        // The one android line logged before the loop is skipped. The next eleven follow the
        // SDK_Manager calls in order.
        Assert.Equal(new[] { "showBannerStatic", "showInsertStatic", "showNativeStatic", "showNativeHallStatic", "showVideoStatic",
            "closeBannerStatic", "onPressBack", "getModuleFlag", "sendEvent", "payPlatform", "login" }.Select(n => "android: " + n),
            Engine.Output.Where(l => l.StartsWith("android: ")).Skip(1).Take(11));
    }

    [Theory]
    [InlineData("1", true, true)]
    [InlineData(" 1", false, true)]
    [InlineData("0", false, false)]
    [InlineData("yes", false, false)]
    public void TheAdButtonFlagsAreOnForOneOnly(string sent, bool show, bool video)
    {
        // IsShow needs exactly 1, while IsVideoBtn also accepts a leading space. The values 0 and
        // yes leave both off.
        Engine.Send("SDK_Manager", "IsShowADButton", sent);
        Engine.Send("SDK_Manager", "IsADButton", sent);
        Assert.Equal((show, video), (SDK_Manager.instance.IsShow, SDK_Manager.instance.IsVideoBtn));
    }

    [Fact]
    public void IsSameOrSubclassOfMatchesTheTypeAndItsBases()
    {
        Component text = Get<Text>("UnlockedSkins");
        Assert.True(text.IsSameOrSubclassOf<Text>() && text.IsSameOrSubclassOf<Behaviour>());
        Assert.False(text.IsSameOrSubclassOf<Button>());
        // A null component gives false rather than throwing.
        Assert.False(((Component)null).IsSameOrSubclassOf<Text>());
    }
}
