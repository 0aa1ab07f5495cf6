/*
 * Holds persistent player state as a singleton that survives scene loads. Every property reads
 * PlayerPrefs on each get and writes and saves on each set, so the serialized fields only mirror
 * the last value and the stored keys decide. Coins, the daily free-coin count, four upgrade
 * levels, the target distance, and skin ownership and selection are all kept this way.
 */
using System.Collections.Generic;
using UnityEngine;

//玩家数据脚本
public class PlayerData : MonoBehaviour
{
    public static PlayerData Instance;
    //代币
    [SerializeField]
    int coin;
    [SerializeField]
    int initCoin;
    public int Coin
    {
        get
        {
            // initCoin from the inspector is the starting balance when no Coin key exists yet.
            coin = PlayerPrefs.GetInt("Coin", initCoin);
            return coin;
        }
        set
        {
            coin = value;
            PlayerPrefs.SetInt("Coin", coin);
            PlayerPrefs.Save();
        }
    }
    //领取免费代币数
    [SerializeField]
    int freeCoinTimes;
    [SerializeField]
    int freeCoinMaxTimes;
    public int FreeCoinTimes
    {
        get
        {
            // When DateManager.IsToday() returns false, the count is refilled to freeCoinMaxTimes
            // before reading; until a value is written, the key reads 0.
            if (!DateManager.IsToday())
            {
                PlayerPrefs.SetInt("FreeCoinTimes", freeCoinMaxTimes);
                PlayerPrefs.Save();
            }
            freeCoinTimes = PlayerPrefs.GetInt("FreeCoinTimes", 0);
            return freeCoinTimes;
        }
        set
        {
            freeCoinTimes = value;
            PlayerPrefs.SetInt("FreeCoinTimes", freeCoinTimes);
            PlayerPrefs.Save();
        }
    }
    //升级相关
    [SerializeField]
    int powerLevel = 1;
    public int PowerLevel
    {
        get
        {
            // The default of 1 comes from this call, not the field initializer, which the getter
            // overwrites.
            powerLevel = PlayerPrefs.GetInt("PowerLevel", 1);
            return powerLevel;
        }
        set
        {
            powerLevel = value;
            PlayerPrefs.SetInt("PowerLevel", powerLevel);
            PlayerPrefs.Save();
        }
    }
    [SerializeField]
    int speedLevel = 1;
    public int SpeedLevel
    {
        get
        {
            speedLevel = PlayerPrefs.GetInt("SpeedLevel", 1);
            return speedLevel;
        }
        set
        {
            speedLevel = value;
            PlayerPrefs.SetInt("SpeedLevel", speedLevel);
            PlayerPrefs.Save();
        }
    }
    [SerializeField]
    int bouncinessLevel = 1;
    public int BouncinessLevel
    {
        get
        {
            bouncinessLevel = PlayerPrefs.GetInt("BouncinessLevel", 1);
            return bouncinessLevel;
        }
        set
        {
            bouncinessLevel = value;
            PlayerPrefs.SetInt("BouncinessLevel", bouncinessLevel);
            PlayerPrefs.Save();
        }
    }
    [SerializeField]
    int offlineLevel = 1;
    public int OfflineLevel
    {
        get
        {
            offlineLevel = PlayerPrefs.GetInt("OfflineLevel", 1);
            return offlineLevel;
        }
        set
        {
            offlineLevel = value;
            PlayerPrefs.SetInt("OfflineLevel", offlineLevel);
            PlayerPrefs.Save();
        }
    }
    //目标
    public int TargetDistance
    {
        get
        {
            // The first target is 300 until EndGame raises it.
            return PlayerPrefs.GetInt("TargetDistance", 300);
        }
        set
        {
            PlayerPrefs.SetInt("TargetDistance", value);
            PlayerPrefs.Save();
        }
    }
    //皮肤相关
    public List<int> HaveIdList
    {
        get
        {
            List<int> list = new List<int>();
            // Skins are ids 0 to 11, each owned when its HaveId key holds 1; the list comes back
            // in ascending order.
            for (int i = 0; i < 12; i++)
            {
                if (PlayerPrefs.GetInt("HaveId" + i, 0) == 1)
                {
                    list.Add(i);
                }
            }
            return list;
        }
    }
    public void AddId(int id)
    {
        // Out-of-range ids are ignored and nothing is written.
        if(id < 0 || id >= 12)
        {
            return;
        }
        PlayerPrefs.SetInt("HaveId" + id, 1);
        PlayerPrefs.Save();
    }
    public int SelectedId
    {
        get
        {
            return PlayerPrefs.GetInt("SelectedId", 0);
        }
        set
        {
            if (value < 0 || value >= 12)
            {
                return;
            }
            PlayerPrefs.SetInt("SelectedId", value);
            PlayerPrefs.Save();
        }
    }
    void Awake()
    {
        // The first instance persists across loads; any later copy, such as one in a reloaded
        // scene, is destroyed immediately.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }
    void Start()
    {
        // Skin 0 is marked owned at each start, so the default selection 0 is owned.
        PlayerPrefs.SetInt("HaveId0",1);
    }
}
