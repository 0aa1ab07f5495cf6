/*
 * Drives the skin shop. On enable it shows each skin as owned or priced and disables the button of
 * the selected one. UnlockSkin buys a skin with coins, and SelectedSkin moves the disabled state
 * to the newly chosen button, tracked in curSelected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinPanel : MonoBehaviour
{
    [SerializeField]
    int[] prices;
    //购买皮肤按钮点击后显示
    [SerializeField]
    GameObject[] goBtnSelecteds;
    //金币价格
    [SerializeField]
    GameObject[] goPrices;
    //锁
    [SerializeField]
    GameObject[] lockedFlags;
    //皮肤按钮
    [SerializeField]
    Button[] btnSelects;
    Button curSelected;
    void OnEnable()
    {
        List<int> idList = PlayerData.Instance.HaveIdList;
        // The loop length comes from goBtnSelecteds, so the other three arrays need at least as
        // many entries.
        for (int i = 0; i < goBtnSelecteds.Length; i++)
        {
            if (idList.Contains(i))
            {
                goBtnSelecteds[i].SetActive(true);
                goPrices[i].SetActive(false);
                lockedFlags[i].SetActive(false);
            }
            else
            {
                goBtnSelecteds[i].SetActive(false);
                goPrices[i].SetActive(true);
                lockedFlags[i].SetActive(true);
            }
            if (PlayerData.Instance.SelectedId == i)
            {
                btnSelects[i].interactable = false;
                curSelected = btnSelects[i];
            }
            else
            {
                btnSelects[i].interactable = true;
            }
        }
    }
    //解锁皮肤
    public void UnlockSkin(int id)
    {
        Debug.Log(id);
        // With too few coins nothing changes; otherwise, e.g. 500 coins and a price of 300 leave
        // 200, and the skin is marked owned.
        if (PlayerData.Instance.Coin < prices[id])
        {
            return;
        }
        PlayerData.Instance.Coin -= prices[id];
        PlayerData.Instance.AddId(id);
        goBtnSelecteds[id].SetActive(true);
        goPrices[id].SetActive(false);
        lockedFlags[id].SetActive(false);
    }
    //皮肤选择
    public void SelectedSkin(int id)
    {
        PlayerData.Instance.SelectedId = id;
        // Re-enables the previous choice before disabling the new one, so one button stays
        // non-interactive.
        curSelected.interactable = true;
        btnSelects[id].interactable = false;
        curSelected = btnSelects[id];
    }
}
