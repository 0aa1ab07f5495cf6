/*
 * Defines the set of SDK calls with default bodies that only write a log line, so a platform
 * subclass overrides the calls it supports and the rest just log.
 */
using UnityEngine;

public class SdkBase
{
    /// <summary>
    /// Takes no setup; subclasses do their own in their constructors.
    /// </summary>
    public SdkBase()
    {
    }

    public virtual void showBannerStatic()
    {
        Debug.Log("norroro SdkBase showBannerStatic()");
    }

    public virtual void showInsertStatic()
    {
        Debug.Log("norroro SdkBase showInsertStatic()");
    }

    public virtual void showNativeStatic()
    {
        Debug.Log("norroro SdkBase showNativeStatic()");
    }

    public virtual void showNativeHallStatic()
    {
        Debug.Log("norroro SdkBase showNativeHallStatic()");
    }

    public virtual void showVideoStatic()
    {
        Debug.Log("norroro SdkBase showVideoStatic()");
    }

    public virtual void closeBannerStatic()
    {
        Debug.Log("norroro SdkBase closeBannerStatic()");
    }

    public virtual void onPressBack()
    {
        Debug.Log("norroro SdkBase onPressBack()");
    }

    public virtual void getModuleFlag()
    {
        Debug.Log("norroro SdkBase getModuleFlag()");
    }

    public virtual void sendEvent(string eventMsg)
    {
        // Logs without the event text; eventMsg is not used here.
        Debug.Log("SdkBase sendEvent()");
    }

    public virtual void payPlatform(string orderID, string pName, string param, int money, int flag)
    {
        // None of the payment arguments appear in the log.
        Debug.Log("norroro SdkBase payPlatform()");
    }

    public virtual void login()
    {
        Debug.Log("norroro SdkBase login()");
    }
}
