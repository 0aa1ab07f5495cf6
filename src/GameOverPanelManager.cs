/*
 * Runs the game-over screen. Each time it is enabled it shows the revival choice while
 * KeyWord.instance.RevivalNumber is above 0, and the final results otherwise. Revival costs 20
 * diamonds or a rewarded video and restarts through JumpGameStatusManager.StartGame(true). The
 * results view saves a new best score, shows an interstitial, and then either returns to scene 0
 * or replays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverPanelManager : MonoBehaviour
{
    //两个游戏面板
    public GameObject revivalPanel;
    public GameObject overPanel;
    public Text nowScoreText;
    public Text historyScoreText;
    //钻石不够时的提示
    public GameObject lessDiamond;
    //存储最终得分
    private int finalScore;

    private void OnEnable()
    {
        if (KeyWord.instance.RevivalNumber > 0)
        {
            RevivalShow();
        }
        else
        {
            OverShow();
        }
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Return();
        }
    }

    //更新分数
    public void UpdateData(int score)
    {
        nowScoreText.text = score.ToString();
        // finalScore is kept so that OverShow can compare it with the stored record.
        historyScoreText.text = JumpDatatManager.Instance.HistroyRecord.ToString();
        finalScore = score;
    }

    //跳转到复活选择
    private void RevivalShow()
    {
        revivalPanel.SetActive(true);
        overPanel.SetActive(false);
    }

    //跳转游戏结束选择
    public void OverShow()
    {
        //记录历史记录
        if (finalScore > JumpDatatManager.Instance.HistroyRecord)
        {
            // Assigning through the property also writes the new record to PlayerPrefs.
            JumpDatatManager.Instance.HistroyRecord = finalScore;
        }
        SDK_Manager.instance.ShowInsert();
        revivalPanel.SetActive(false);
        overPanel.SetActive(true);
    }
    public void CoinsRevival()
    {
        //钻石足够时，减去钻石，开始游戏
        if (JumpDatatManager.Instance.DiamondNumber >= 20)
        {
            // For example, 25 diamonds drop to 5 and play resumes, while 19 only flashes the
            // shortage notice for 1.5 s.
            JumpDatatManager.Instance.DiamondNumber -= 20;
            JumpGameStatusManager.Instance.StartGame(true);
        }
        //钻石不足，开始协程，过1.5秒消失
        else
        {
            StartCoroutine(LessDiamondShowAndHide());
        }
    }

    IEnumerator LessDiamondShowAndHide()
    {
        lessDiamond.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        lessDiamond.SetActive(false);
    }

    public void ADRevival()
    {
        SDK_Manager.instance.ShowVideoStatic();
        JumpGameStatusManager.Instance.StartGame(true);
    }

    //返回主菜单
    public void Return()
    {
        SDK_Manager.instance.CloseBanner();
        SceneManager.LoadScene(0);
    }

    //再来一局
    public void Again()
    {
        // Scene 0 reloads; MenuPanelManager.Start sees this flag and starts a round at once
        // instead of showing the menu.
        KeyWord.instance.jumpAgain = true;
        SceneManager.LoadScene(0);
    }
}
