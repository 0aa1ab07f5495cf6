/*
 * Holds the jump game's best score and diamond count in a lazily created singleton that is not
 * tied to any scene. Both values are read from PlayerPrefs once, in the constructor, defaulting to
 * 0 when absent. Every assignment through the properties writes straight back, while reads only
 * see the cached fields.
 */
using UnityEngine;

/// <summary>
/// 管理游戏中的所有数据
/// </summary>
public class JumpDatatManager
{
    private int histroyRecord;
    private int diamondNumber;
    public int HistroyRecord
    {
        set
        {
            histroyRecord = value;
            SaveHistroyRecord();
        }
        get
        {
            return histroyRecord;
        }
    }

    public int DiamondNumber
    {
        set
        {
            // For example, DiamondNumber -= 20 reads the cached value, then stores and saves the
            // result.
            diamondNumber = value;
            SaveDiamondNumber();
        }
        get
        {
            return diamondNumber;
        }
    }

    static JumpDatatManager instance;
    public static JumpDatatManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new JumpDatatManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Field initializers run before the constructor body, so these keys are already set when the
    /// loads read them.
    /// </summary>
    private string histroyRecordPlayerPrefsKey = "JUMPHISTROYRECORD";
    private string diamondNumberPlayerPrefsKey = "JUMPDIAMONDNUMBER";

    /// <summary>
    /// 构造函数
    /// </summary>
    public JumpDatatManager()
    {
        GetHistroyRecord();
        GetDiamondNumber();
    }

    /// <summary>
    /// 获取钻石数量
    /// </summary>
    private void GetDiamondNumber()
    {
        diamondNumber = PlayerPrefs.GetInt(diamondNumberPlayerPrefsKey, 0);
    }

    /// <summary>
    /// 获取历史纪录
    /// </summary>
    private void GetHistroyRecord()
    {
        histroyRecord = PlayerPrefs.GetInt(histroyRecordPlayerPrefsKey, 0);
    }

    /// <summary>
    /// 保存历史纪录
    /// </summary>
    private void SaveHistroyRecord()
    {
        PlayerPrefs.SetInt(histroyRecordPlayerPrefsKey, histroyRecord);
    }

    /// <summary>
    /// 保存钻石数量
    /// </summary>
    private void SaveDiamondNumber()
    {
        PlayerPrefs.SetInt(diamondNumberPlayerPrefsKey, diamondNumber);
    }
}
