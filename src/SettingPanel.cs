/*
 * Shows and toggles the music and sound settings, stored as 1 or 0 under MusicVolume and
 * SoundVolume, each defaulting to 1. Each Switch call sets its two icons from the current value
 * and then flips the stored value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : MonoBehaviour
{
    [SerializeField]
    Sprite[] sprites;
    //设置界面点开音乐
    [SerializeField]
    Image musicStateOn;
    [SerializeField]
    Image musicStateOff;
    //设置界面点开音效
    [SerializeField]
    Image soundStateOn;
    [SerializeField]
    Image soundStateOff;
    void OnEnable()
    {
        // Flipping first and letting SwitchMusic flip back leaves the stored value unchanged while
        // setting the icons: a stored 1 becomes 0, so sprites 1 and 2 are shown and 1 is saved
        // again.
        if (PlayerPrefs.GetInt("MusicVolume", 1) == 1)
        {
            PlayerPrefs.SetInt("MusicVolume", 0);
            PlayerPrefs.Save();
        }
        else {
            PlayerPrefs.SetInt("MusicVolume", 1);
            PlayerPrefs.Save();
        }
        SwitchMusic();
        if (PlayerPrefs.GetInt("SoundVolume", 1) == 1)
        {
            PlayerPrefs.SetInt("SoundVolume", 0);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("SoundVolume", 1);
            PlayerPrefs.Save();
        }
        SwitchSound();
    }

    //开关音乐
    public void SwitchMusic()
    {
        // Sprites are indexed 0 to 3, so the array needs at least four entries.
        if (PlayerPrefs.GetInt("MusicVolume", 1) == 1)
        {
            musicStateOn.sprite = sprites[0];
            musicStateOff.sprite = sprites[3];
            PlayerPrefs.SetInt("MusicVolume", 0);
            PlayerPrefs.Save();
        }
        else
        {
            musicStateOn.sprite = sprites[1];
            musicStateOff.sprite = sprites[2];
            PlayerPrefs.SetInt("MusicVolume", 1);
            PlayerPrefs.Save();
        }
    }
    //开关音效
    public void SwitchSound()
    {
        // Same pattern as SwitchMusic, under the SoundVolume key.
        if (PlayerPrefs.GetInt("SoundVolume", 1) == 1)
        {
            soundStateOn.sprite = sprites[0];
            soundStateOff.sprite = sprites[3];
            PlayerPrefs.SetInt("SoundVolume", 0);
            PlayerPrefs.Save();
        }
        else
        {
            soundStateOn.sprite = sprites[1];
            soundStateOff.sprite = sprites[2];
            PlayerPrefs.SetInt("SoundVolume", 1);
            PlayerPrefs.Save();
        }
    }
}
