/*
 * Forwards ad, event, payment and login requests to an SdkBase implementation, which Awake sets to
 * SdkForAndroid. The first instance persists across scenes and is reached through the static
 * instance property. Two methods that take strings set the ad button flags from "1" or any other
 * value.
 */
using System;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;

public class SDK_Manager : MonoBehaviour
{
    private static SDK_Manager _instance;
    private SdkBase sdk;

    [Header("默认是否显示广告按钮")] public bool IsShow;

    [Header("默认显示视频广告按钮")] public bool IsVideoBtn = false;

    public static SDK_Manager instance
    {
        set { _instance = value; }
        get { return _instance; }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
        
        sdk = new SdkForAndroid();

        ConfuseCode();
    }

    //通用启动广告
    public void ShowBanner()
    {
        // Every public call here is a one-line pass-through, so its behaviour depends on the sdk
        // object.
        sdk.showBannerStatic();
    }

    //显示插屏
    public void ShowInsert()
    {
        sdk.showInsertStatic();
    }
    //任务界面多天排行广告+列表

    public void ShowNative()
    {
        sdk.showNativeStatic();
    }

    public void ShowNativeHall()
    {
        sdk.showNativeHallStatic();
    }

    //显示视频
    public void ShowVideoStatic()
    {
        sdk.showVideoStatic();
    }

    //关闭启动广告
    public void CloseBanner()
    {
        sdk.closeBannerStatic();
    }

    //返回键监听
    public void OnPressBack()
    {
        sdk.onPressBack();
    }

    //读取开关
    public void GetModuleFlag()
    {
        sdk.getModuleFlag();
    }

    //打点
    public void SendEvent(string eventMsg)
    {
        sdk.sendEvent(eventMsg);
    }

    //话费
    public void PayPlatform(string orderID, string pName, string param, int money, int flag)
    {
        sdk.payPlatform(orderID, pName, param, money, flag);
    }

    //登录
    public void Login()
    {
        sdk.login();
    }

    /// <summary>
    /// Only the exact string "1" gives true; unlike IsADButton, no trimming is done, so " 1" gives
    /// false.
    /// </summary>
    public void IsShowADButton(string isOrNot = "1")
    {
        Debug.Log("norroro isOrNot == " + isOrNot);
        if (isOrNot.Equals("1"))
        {
            IsShow = true;
        }
        else
        {
            IsShow = false;
        }
    }
    
    //默认是否显示视频广告按钮
    public void IsADButton(string isOrNot = "1")
    {
        // Surrounding whitespace is trimmed first, so "1 " also counts as true; a null argument
        // throws on Trim.
        if (isOrNot.Trim().Equals("1"))
        {
            IsVideoBtn = true;
        }
        else
        {
            IsVideoBtn = false;
        }
    }
    
    
    

    //代码混淆
    public void ConfuseCode()
    {
        // The loop sum equals count(count-1)/2. With count up to 99999, about 5e9, that overflows int
        // and the logged value wraps.
        int count = UnityEngine.Random.Range(10, 100000);
        // e.g. count 10 gives 1 + … + 9 = 45, the value then logged.
        int sum = 0;
        for (int i = 1; i < count; i++)
        {
            sum += i;
        }

        Debug.Log(sum);
    }
}
