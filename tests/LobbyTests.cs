/*
 * Drives the Lobby scene with simulated presses, keys and waits, then checks active panels, label
 * text, PlayerData and PlayerPrefs values, and the android lines logged. Each test starts from a
 * freshly loaded Lobby after one frame, so start-up work such as the banner and the first coin
 * label has already run.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The Lobby scene as the example builds it, driven through the stand-in.</summary>
public class LobbyTests : Fixture
{
    public LobbyTests()
    {
        Load("Lobby");
        // One frame lets the scene's start-up code run before any test reads it.
        Engine.Frame();
    }

    [Fact]
    public void OpeningShowsTheMainPanelTheCoinsAndTheBanner()
    {
        Assert.True(Active("MainPanel"));
        Assert.Equal("500", Text("Coin"));
        Assert.True(Said("android: showBannerStatic"));
        Assert.True(PlayerPrefs.HasKey("LastTime"));
        // The label must pick up a changed Coin within 0.1 seconds, with no press.
        PlayerData.Instance.Coin = 900;
        Engine.Wait(0.1f);
        Assert.Equal("900", Text("Coin"));
    }

    [Fact]
    public void PanelsStackAndBackAtTheRootGoesToAndroid()
    {
        Engine.Press("Skins");
        Assert.True(Active("SkinPanel"));
        Assert.False(Active("MainPanel"));
        // Escape closes only the top panel, but Back at the root logs onPressBack and keeps
        // MainPanel shown.
        Engine.Key(KeyCode.Escape);
        Assert.False(Active("SkinPanel"));
        Assert.True(Active("MainPanel"));
        Engine.Press("Back");
        Assert.True(Said("android: onPressBack"));
        Assert.True(Active("MainPanel"));
    }

    [Fact]
    public void FreeCoinsPayUntilTheDaysClaimsRunOut()
    {
        // Three claims use up the day: each round plays a video, closes the panel and adds 1000,
        // so 500 becomes 3500.
        for (int i = 0; i < 3; i++)
        {
            Engine.Press("FreeCoin");
            Engine.Press("MoreCoin");
            Assert.False(Active("FreeCoinPanel"));
        }
        Assert.Equal(3500, PlayerData.Instance.Coin);
        Assert.Equal(3, Count("android: showVideoStatic"));
        Assert.Equal(0, PlayerData.Instance.FreeCoinTimes);
        Assert.False(Interactable("MoreCoin"));
    }

    [Fact]
    public void UpgradesChargeTheCostWhileCoinsCoverIt()
    {
        // Each Power cost is 1.2 times the last. With 440 coins, level 1 costs 200 and leaves 240,
        // and level 2 costs 240 and leaves 0. The 288 for level 3 is then out of reach, so the
        // press changes nothing.
        PlayerData.Instance.Coin = 440;
        Engine.Press("Upgrade");
        Assert.Equal(("1", "200"), (Text("PowerLevel"), Text("PowerCost")));
        Engine.Press("Power");
        Assert.Equal(("2", "240"), (Text("PowerLevel"), Text("PowerCost")));
        Assert.True(Interactable("Power"));
        Engine.Press("Power");
        Assert.Equal(("3", "288"), (Text("PowerLevel"), Text("PowerCost")));
        Assert.Equal(0, PlayerData.Instance.Coin);
        Assert.False(Interactable("Power"));
        Engine.Press("Power");
        Assert.Equal(3, PlayerData.Instance.PowerLevel);
        PlayerData.Instance.Coin = 200;
        Engine.Press("UpgradePanel");
        Engine.Press("Upgrade");
        Engine.Press("Offline");
        Assert.Equal(2, PlayerData.Instance.OfflineLevel);
    }

    [Fact]
    public void OnlyABackgroundClickClosesTheUpgradePanel()
    {
        Engine.Press("Upgrade");
        // SpeedCost lies inside the panel, so pressing it leaves the panel open.
        Engine.Press("SpeedCost");
        Assert.True(Active("UpgradePanel"));
        Engine.Press("UpgradePanel");
        Assert.False(Active("UpgradePanel"));
        Assert.True(Active("MainPanel"));
    }

    [Fact]
    public void SkinsAreBoughtWithEnoughCoinsAndSelectedWhenOwned()
    {
        // Buy2 at 1000 is refused with 800 coins. Buy1 takes 500 (800 to 300) and swaps its lock
        // for a Select button.
        PlayerData.Instance.Coin = 800;
        Engine.Press("Skins");
        Assert.True(Active("Select0"));
        Assert.False(Active("Buy0"));
        Assert.True(Active("Lock1") && Active("Buy1"));
        Assert.Equal("1000", Text("Price2"));
        Engine.Press("Buy2");
        Assert.Equal(800, PlayerData.Instance.Coin);
        Assert.False(Active("Select2"));
        Engine.Press("Buy1");
        Assert.Equal(300, PlayerData.Instance.Coin);
        Assert.True(Active("Select1"));
        Assert.False(Active("Lock1"));
        Engine.Press("Select1");
        Assert.Equal(1, PlayerData.Instance.SelectedId);
        Assert.False(Interactable("Select1"));
        Assert.True(Interactable("Select0"));
    }

    [Fact]
    public void SettingsRedrawTheStoredStateAndSwitchesFlipIt()
    {
        // Music reads 1 at first. A press stores 0 and swaps both sprites, and reopening the panel
        // redraws from the stored value.
        Engine.Press("Settings");
        Assert.Equal(1, PlayerPrefs.GetInt("MusicVolume"));
        Assert.Equal("switch1", Get<Image>("MusicOn").sprite.name);
        Engine.Press("Music");
        Assert.Equal(0, PlayerPrefs.GetInt("MusicVolume"));
        Assert.Equal(("switch0", "switch3"), (Get<Image>("MusicOn").sprite.name, Get<Image>("MusicOff").sprite.name));
        Engine.Press("SettingBack");
        Engine.Press("Settings");
        Assert.Equal(0, PlayerPrefs.GetInt("MusicVolume"));
        Assert.Equal("switch0", Get<Image>("MusicOn").sprite.name);
        Engine.Press("Sound");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundVolume"));
    }

    [Fact]
    public void TheGamesOpenFromTheLobbyAndLeavingClosesTheBanner()
    {
        Engine.Press("Main003");
        Assert.True(Active("Tips"));
        Engine.Wait(0.5f);
        Assert.False(Active("Tips"));
        // From a fresh Lobby, each button loads its scene by the next frame and logs exactly one
        // more closeBannerStatic.
        foreach ((string button, string scene) in new[] { ("Start", "Game"), ("Main001", "Main001"), ("Main002", "JumpGame") })
        {
            Load("Lobby");
            Engine.Frame();
            int closed = Count("android: closeBannerStatic");
            Engine.Press(button);
            Engine.Frame();
            Assert.Equal(scene, Scene);
            Assert.Equal(closed + 1, Count("android: closeBannerStatic"));
        }
    }
}
