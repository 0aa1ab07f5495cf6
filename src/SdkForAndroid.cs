/*
 * Routes each SDK call to a Java method of the same name on the current Unity activity, fetched
 * once in the constructor through UnityPlayer.currentActivity. Every call goes through Call, which
 * catches exceptions and logs them, so a failure on the Java side becomes a warning instead of
 * reaching the caller.
 */
using UnityEngine;

public class SdkForAndroid : SdkBase
{
    private AndroidJavaClass jc;
    private AndroidJavaObject jo;

    public SdkForAndroid()
    {
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The activity reference is cached for the object's lifetime and never disposed here.
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    void Call(string funcName, params object[] args)
    {
        try
        {
            // With no activity, the call is skipped without any log.
            if (jo != null)
            {
                // Arguments pass as a params array, so sendEvent forwards one string and the other
                // calls forward none.
                jo.Call(funcName, args);
            }
        }
        catch (System.Exception e)
        {
            // Only the message is logged, without the stack trace.
            Debug.LogWarning(e.Message);
        }
    }


    public override void showBannerStatic()
    {
        Debug.Log("norroro SdkForAndroid showBannerStatic()");
        Call("showBannerStatic");
    }

    public override void showInsertStatic()
    {
        Debug.Log("norroro SdkForAndroid showInsertStatic()");
        Call("showInsertStatic");
    }

    public override void showNativeStatic()
    {
        Debug.Log("norroro SdkForAndroid showNativeStatic()");
        Call("showNativeStatic");
    }

    public override void showNativeHallStatic()
    {
        Debug.Log("norroro SdkForAndroid showNativeHallStatic()");
        Call("showNativeHallStatic");
    }

    public override void showVideoStatic()
    {
        Debug.Log("norroro SdkForAndroid showVideoStatic()");
        Call("showVideoStatic");
    }

    public override void closeBannerStatic()
    {
        Debug.Log("norroro SdkForAndroid closeBannerStatic()");
        Call("closeBannerStatic");
    }

    public override void onPressBack()
    {
        Debug.Log("norroro SdkForAndroid onPressBack()");
        Call("onPressBack");
    }

    public override void getModuleFlag()
    {
        Debug.Log("norroro SdkForAndroid getModuleFlag()");
        Call("getModuleFlag");
    }

    public override void sendEvent(string eventMsg)
    {
        Debug.Log("norroro SdkForAndroid sendEvent()");
        Call("sendEvent", eventMsg);
    }

    public override void payPlatform(string orderID, string pName, string param, int money, int flag)
    {
        Debug.Log("norroro SdkForAndroid payPlatform()");
        // Only the method name is passed on; the payment arguments never reach Java.
        Call("payPlatform");
    }

    public override void login()
    {
        Debug.Log("norroro SdkForAndroid login()");
        Call("login");
    }
}
