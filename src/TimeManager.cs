/*
 * Keeps the daily rewarded-video allowance and an ad-button setting in PlayerPrefs. On each enable
 * it runs TimeOperation, which resets both when the stored day differs from today, then reports
 * the button setting to SDK_Manager. ADGetNumber is spent elsewhere through its property, which
 * saves each change.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    public static TimeManager instance;

    private string dateTimeDataPlayerPrefsKey = "DATETIMEDATA";
    private string isShowADButtonPlayerPrefsKey = "ISSHOWADBUTTON";
    private string adGetNumberPlayerPrefsKey = "ADGETNUMBER";

    private int dateTimeData;
    private int isShowADButton;
    private int adGetNumber;
    public int ADGetNumber
    {
        set
        {
            // Assigning the current value writes nothing to PlayerPrefs.
            if (value != adGetNumber)
            {
                adGetNumber = value;
                SaveADGetNumber();
            }
        }
        get
        {
            return adGetNumber;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnEnable()
    {
        TimeOperation();
        // KeyWord.instance and SDK_Manager.instance must already exist when this component is
        // enabled.
        if (KeyWord.instance.isShowOrNot != "2")
        {
            SDK_Manager.instance.IsShowADButton(isShowADButton.ToString());
        }
        else
        {
            // When isShowOrNot is "2", that value is forwarded in place of the stored setting.
            SDK_Manager.instance.IsShowADButton(KeyWord.instance.isShowOrNot);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    //储存当前日期
    private void SaveDateTimeData()
    {
        PlayerPrefs.SetInt(dateTimeDataPlayerPrefsKey, dateTimeData);
    }
    //读取当前日期
    private void LoadDateTimeData()
    {
        if (PlayerPrefs.HasKey(dateTimeDataPlayerPrefsKey))
        {
            dateTimeData = PlayerPrefs.GetInt(dateTimeDataPlayerPrefsKey);
        }
        else
        {
            // Writing 0 on the first run lets TimeOperation treat it as a new day.
            dateTimeData = 0;
            SaveDateTimeData();
        }
    }
    //读取广告按钮是否显示
    private void LoadADButtonIsShow()

    {
        if (PlayerPrefs.HasKey(isShowADButtonPlayerPrefsKey))
        {
            isShowADButton = PlayerPrefs.GetInt(isShowADButtonPlayerPrefsKey);
        }
        else
        {
            isShowADButton = 1;
        }
    }

    //保存广告按钮是否显示
    private void SaveADButtonIsShow()
    {
        PlayerPrefs.SetInt(isShowADButtonPlayerPrefsKey, isShowADButton);
    }

    //广告按钮可领取钻石次数
    private void LoadADGetNumber()
    {
        // The allowance defaults to 2 when nothing is stored.
        adGetNumber = PlayerPrefs.GetInt(adGetNumberPlayerPrefsKey, 2);
    }

    //保存广告按钮可领取钻石次数
    private void SaveADGetNumber()
    {
        PlayerPrefs.SetInt(adGetNumberPlayerPrefsKey, adGetNumber);
    }

    //设置广告按钮是否显示
    public void SetIsShowADButton(int value)
    {
        isShowADButton = value;
        SaveADButtonIsShow();
        SDK_Manager.instance.IsShowADButton(value.ToString());
    }

    private void TimeOperation()
    {
        //获取当前日期
        int nowData = (System.DateTime.Now.Year * 10000) + (System.DateTime.Now.Month * 100) + System.DateTime.Now.Day;
        //假如数据里的日期不等于当前日期，将广告领取钻石的次数设置为2
        LoadDateTimeData();
        if (KeyWord.instance.isShowOrNot != "2")
        {
            LoadADButtonIsShow();
        }
        else
        {
            // When isShowOrNot is "2", the stored setting is ignored.
            isShowADButton = 2;
        }
        LoadADGetNumber();
        // nowData packs the date as Year*10000 + Month*100 + Day, so each calendar day gives a
        // different number; a stored 0 means no day has been recorded yet.
        if (dateTimeData != nowData || dateTimeData == 0)
        {
            if (KeyWord.instance.isShowOrNot != "2")
            {
                isShowADButton = 1;
                SaveADButtonIsShow();
            }
            else
            {
                isShowADButton = 2;
                SaveADButtonIsShow();
            }
            // Setting the property to 2 saves it only if it was not already 2.
            ADGetNumber = 2;
            dateTimeData = nowData;
            SaveDateTimeData();
        }
    }
}
