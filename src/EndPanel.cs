/*
 * Shows the end-of-round reward and pays it once into PlayerData.Instance.Coin, either at face
 * value or doubled alongside a rewarded video, then reloads the current scene after 0.6 s.
 * ShowResult must run first, because the claim methods pay from the amounts it stores.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndPanel : MonoBehaviour
{
    [SerializeField]
    private Text txtReward;
    [SerializeField]
    private Text txtExtraReward;

    private int reward;
    private int extraReward1;
    private int extraReward2;
    private int extraReward3;
    // Set by the first claim, so a second press before the reload pays nothing.
    private bool claimed;

    public void ShowResult(int reward, int extraReward1,int extraReward2,int extraReward3)
    {
        this.reward = reward;
        this.extraReward1 = extraReward1;
        this.extraReward2 = extraReward2;
        this.extraReward3 = extraReward3;
        gameObject.SetActive(true);
        txtReward.text = reward.ToString();
        // Only the base reward and the first extra amount are displayed, though all four are paid.
        txtExtraReward.text = extraReward1.ToString();
    }

    public void GetReward()
    {
        if (claimed)
        {
            return;
        }
        claimed = true;
        // For example, 100 + 20 + 0 + 5 pays 125 coins, and DoubleGetReward would pay 250.
        PlayerData.Instance.Coin += reward + extraReward1 + extraReward2 + extraReward3;
        // Invoke finds Reload by its name string, so renaming that method stops the reload.
        Invoke("Reload", 0.6f);
    }

    public void DoubleGetReward()
    {
        if (claimed)
        {
            return;
        }
        claimed = true;
        SDK_Manager.instance.ShowVideoStatic();
        PlayerData.Instance.Coin += (reward + extraReward1 + extraReward2 + extraReward3)*2;
        Invoke("Reload", 0.6f);
    }

    private void Reload()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
