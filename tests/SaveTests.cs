/*
 * Exercises the saved values directly, without frames, checking defaults, range limits and that
 * values outlive the objects.
 */
using UnityEngine;
using Xunit;

/// <summary>The saves that need no frame loop: PlayerData, DateManager and JumpDatatManager on PlayerPrefs.</summary>
public class SaveTests : Fixture
{
    [Fact]
    public void CoinsReadInitCoinUntilWrittenAndLevelsDefaultToOne()
    {
        Load("Lobby");
        PlayerData data = PlayerData.Instance;
        // Coin starts at 500 and levels at 1. Writes reach PlayerPrefs at once, so a reload still
        // reads 0 and 4.
        Assert.Equal(500, data.Coin);
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { data.PowerLevel, data.SpeedLevel, data.BouncinessLevel, data.OfflineLevel });
        data.Coin = 0;
        data.OfflineLevel = 4;
        PlayerPrefs.Load();
        Assert.Equal(0, data.Coin);
        Assert.Equal(4, data.OfflineLevel);
    }

    [Fact]
    public void SkinIdsOutsideZeroToElevenChangeNothing()
    {
        Load("Lobby");
        PlayerData data = PlayerData.Instance;
        data.AddId(3);
        data.AddId(12);
        data.AddId(-1);
        // AddId drops 12 and -1, and SelectedId ignores 12.
        Assert.Equal(new[] { 3 }, data.HaveIdList);
        data.SelectedId = 5;
        data.SelectedId = 12;
        Assert.Equal(5, data.SelectedId);
    }

    [Fact]
    public void FreeCoinsRefillOnAnotherDayOnly()
    {
        Load("Lobby");
        PlayerData data = PlayerData.Instance;
        // Three claims a day. A different stored TodayDate makes the count read 3 again.
        Assert.Equal(3, data.FreeCoinTimes);
        data.FreeCoinTimes = 1;
        Assert.Equal(1, data.FreeCoinTimes);
        PlayerPrefs.SetString("TodayDate", "2000-1-1");
        Assert.Equal(3, data.FreeCoinTimes);
    }

    [Fact]
    public void JumpRecordAndDiamondsOutliveTheInstance()
    {
        // A new instance reads back the record and diamonds, so both live in PlayerPrefs rather
        // than in the object.
        new JumpDatatManager { HistroyRecord = 40, DiamondNumber = 7 };
        var next = new JumpDatatManager();
        Assert.Equal(40, next.HistroyRecord);
        Assert.Equal(7, next.DiamondNumber);
    }
}
