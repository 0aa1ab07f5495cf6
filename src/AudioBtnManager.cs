/*
 * Switches all game audio on or off through AudioListener.volume and saves the choice under the
 * "GameMusic" PlayerPrefs key. Only one of the two buttons is visible at a time: the one that
 * switches to the opposite state.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioBtnManager : MonoBehaviour
{
    [Header("声音控制的按钮")]
    public Button audio_On, audio_Off;
    // Use this for initialization
    void Awake()
    {
        audio_On.onClick.AddListener(() => { AudioOn(); });
        audio_Off.onClick.AddListener(() => { AudioOff(); });
    }
    private void Start()
    {
        // A missing key defaults to 1, so sound starts on; any stored value of 1 or more counts as
        // on.
        if (PlayerPrefs.GetInt("GameMusic", 1) >= 1)
        {
            AudioOn();
        }
        else
        {
            AudioOff();
        }
    }
    /// <summary>
    /// 开音乐
    /// </summary>
    void AudioOn()
    {
        audio_On.gameObject.SetActive(false);
        audio_Off.gameObject.SetActive(true);
        AudioListener.volume = 1;
        PlayerPrefs.SetInt("GameMusic", 1);

    }
    /// <summary>
    /// 关音乐
    /// </summary>
    void AudioOff()
    {
        audio_On.gameObject.SetActive(true);
        audio_Off.gameObject.SetActive(false);
        AudioListener.volume = 0;
        PlayerPrefs.SetInt("GameMusic", 0);
    }
}
