/*
 * Forwards ad calls to SDK_Manager.instance. When IsAutoManageBanner is set, the banner is shown
 * in Start and closed in OnDestroy, so it stays up exactly as long as this object exists.
 */
using UnityEngine;

public class ADManager : MonoBehaviour
{
    [Header("是否自动管理Banner")]
    public bool IsAutoManageBanner;

    void Start()
    {
        if (IsAutoManageBanner)
        {
            SDK_Manager.instance.ShowBanner();
        }
    }

    private void OnDestroy()
    {
        if (IsAutoManageBanner)
        {
            SDK_Manager.instance.CloseBanner();
        }
    }
    /// <summary>
    /// Each remaining method passes straight through to the SDK_Manager call of the same name and
    /// keeps no state, so any of them can be wired to a UI button event.
    /// </summary>
    public void ShowBanner()
    {

        SDK_Manager.instance.ShowBanner();

    }
    public void CloseBanner()
    {

        SDK_Manager.instance.CloseBanner();

    }
    public void ShowNative()
    {

        SDK_Manager.instance.ShowNative();

    }
    public void ShowNativeHall()
    {
        SDK_Manager.instance.ShowNativeHall();
    }
    public void ShowVideoStatic()
    {

        SDK_Manager.instance.ShowVideoStatic();

    }

    public void ShowInsert()
    {

        SDK_Manager.instance.ShowInsert();

    }
    public void OnPressBack()
    {
        SDK_Manager.instance.OnPressBack();
    }
}
