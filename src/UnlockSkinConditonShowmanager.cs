/*
 * Handles the use button of a skin offer panel. If the skin is unlocked, or the game controller
 * can take condition diamonds, it applies tar_Material to the Player, turns tar_Toggle on, saves
 * tar_ID as UseSkinID, and swaps the unlock panel for the skin panel. A purchase also saves the
 * unlock and raises the unlocked-skin count. Otherwise it shows the totas toast for one second.
 */
using System.Collections;
using System.Collections.Generic;
using EndlessManager;
using UnityEngine;
using UnityEngine.UI;

public class UnlockSkinConditonShowmanager : MonoBehaviour
{
    public Game_Controller gameController;
    public CanvasGroup skinCanvasGroup;
    public CanvasGroup totas;
    public CanvasGroup t_CanvasGroup;
    public int condition;
    public Image conditioImage;
    public Toggle tar_Toggle;
    public Material tar_Material;
    public int tar_ID;
    public bool isUnlock;
    public Sprite[] useButtonImageList;
    public Image useButton;

    GameObject player;
    int lastUseSkinID;

    private void Start()
    {
        // player is looked up only here, so it is still null for any click that arrives before
        // Start.
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void HideUnlock()
    {
        t_CanvasGroup.alpha = 0;
        t_CanvasGroup.interactable = false;
        t_CanvasGroup.blocksRaycasts = false;
    }

    void ShowSkin()
    {
        skinCanvasGroup.alpha = 1;
        skinCanvasGroup.interactable = true;
        skinCanvasGroup.blocksRaycasts = true;
    }


    public void OKOnClik()
    {
        ShowSkin();
        HideUnlock();
    }

    public void UseSkinButtomOnClik()
    {
        if (isUnlock == true)
        {
            tar_Toggle.isOn = true;
            player.GetComponent<MeshRenderer>().material = tar_Material;
            player.GetComponent<Paint_Management>().SetParticleSystemColor();
            lastUseSkinID = tar_ID;

            SaveUseSkin();

            ShowSkin();
            HideUnlock();
        }
        else if (gameController.ReduceDiamond(condition) == true)
        {
            // The unlock is saved under a key built from the ID before the skin is applied; for
            // example, a tar_ID of 3 sets Skin3 to 1.
            SaveUnlockSkin();

            tar_Toggle.isOn = true;
            player.GetComponent<MeshRenderer>().material = tar_Material;
            player.GetComponent<Paint_Management>().SetParticleSystemColor();
            lastUseSkinID = tar_ID;

            SaveUseSkin();

            gameController.unlockSkinsNumber += 1;
            gameController.unlockSkinNumbers.text = gameController.unlockSkinsNumber.ToString();

            ShowSkin();
            HideUnlock();
        }
        else
        {
            totas.alpha = 1;
            // Each failed click starts its own one-second timer, and each timer hides the toast
            // when it finishes.
            StartCoroutine(HideToast());
        }
    }

    void SaveUnlockSkin()
    {
        PlayerPrefs.SetInt("Skin" + tar_ID.ToString(), 1);
    }

    void SaveUseSkin()
    {
        PlayerPrefs.SetInt("UseSkinID", lastUseSkinID);
    }

    IEnumerator HideToast()
    {
        yield return new WaitForSeconds(1.0f);
        totas.alpha = 0;
    }
}
