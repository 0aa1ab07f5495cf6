/*
 * Hides the Android splash screen shortly after startup: the object survives scene loads, waits
 * one frame plus half a second, asks the current Unity activity to run HideSplash, then destroys
 * itself on every platform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HideSlaphForAndroid : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        StartCoroutine(WaitThenFinish());
    }

    IEnumerator WaitThenFinish()
    {
        yield return 0;
        // OnFinish is found by name, so renaming it silently stops the call.
        Invoke("OnFinish", 0.5f);
    }

    void OnFinish()
    {
        //android平台逻辑
        if (Application.platform.Equals(RuntimePlatform.Android))
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("HideSplash");
                }
            }
        }
        Destroy(gameObject);
    }
}
