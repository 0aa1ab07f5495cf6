/*
 * Drives the jump game's menu. On Start it either goes straight into a new round when
 * KeyWord.instance.jumpAgain is set, or sets up music, the ad button and the diamond count. The ad
 * button grants 35 diamonds per video and is hidden once TimeManager's daily count reaches 0.
 * Other buttons start a round, load scene 1 or toggle music, and Escape loads "Lobby".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuPanelManager : MonoBehaviour
{
    //聊天奖励钻石的数量
    public Text diamondNumber;
    //控制声音按钮的图片
    public Image soundImage;
    //声音的样式数组
    public Sprite[] soundImageList;
    //进场退场时的过度
    public GameObject animationPanel;
    //广告按钮
    public GameObject adButton;

    // Start is called before the first frame update
    void Start()
    {
        //判断此时为游戏结束界面的再来一局还是首界面的开始
        if (KeyWord.instance.jumpAgain)
        {
            //点击再来一局，将再来一局的键值还原，进入游戏界面
            KeyWord.instance.jumpAgain = false;
            // This branch skips the music, ad button and diamond setup.
            StartButton();
        }
        else
        {
            //声音的控制
            SetSound();
            //广告图标的控制
            SetADButton();
            UpdateData();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Lobby");
        }
    }

    //更新奖励钻石数量
    public void UpdateData()
    {
        // The count comes from JumpDatatManager, so it reflects diamonds spent on revivals and
        // those granted by videos.
        diamondNumber.text = JumpDatatManager.Instance.DiamondNumber.ToString();
    }

    //广告按钮的控制
    public void SetADButton()
    {
        //每天给两次
        if (TimeManager.instance.ADGetNumber > 0)
        {
            //展示广告按钮
            adButton.SetActive(true);
        }
        else
        {
            //隐藏广告按钮
            adButton.SetActive(false);
        }
    }

    //广告获得奖励钻石
    public void ADGetButton()
    {
        //广告
        SDK_Manager.instance.ShowVideoStatic();
        //奖励
        JumpDatatManager.Instance.DiamondNumber += 35;
        //次数减1
        TimeManager.instance.ADGetNumber--;
        //刷新奖励钻石数量
        UpdateData();
        //按钮控制
        SetADButton();
    }

    //开始游戏
    public void StartButton()
    {
        // The banner stays up for the round, and the game-over Return closes it.
        SDK_Manager.instance.ShowBanner();
        JumpGameStatusManager.Instance.StartGame(false);
    }

    //滚动游戏
    public void RollingButton()
    {
        //开启进场退场遮罩
        animationPanel.SetActive(true);
        SceneManager.LoadSceneAsync(1);
    }

    //背景音乐按钮
    public void SoundButton()
    {
        // Stored values are 1 for on and 2 for off, defaulting to on. Any other value counts as
        // off, and the next press turns music on.
        if (PlayerPrefs.GetInt("ISOPENBGM", 1) == 1)
        {
            PlayerPrefs.SetInt("ISOPENBGM", 2);
        }
        else
        {
            PlayerPrefs.SetInt("ISOPENBGM", 1);
        }
        SetSound();
    }

    //控制背景音乐按钮
    private void SetSound()
    {
        if (PlayerPrefs.GetInt("ISOPENBGM", 1) == 1)
        {
            // The AudioSource on this same object is the one played or stopped; sprite 0 marks on
            // and sprite 1 marks off.
            GetComponent<AudioSource>().Play();
            soundImage.sprite = soundImageList[0];
        }
        else
        {
            GetComponent<AudioSource>().Stop();
            soundImage.sprite = soundImageList[1];
        }
    }
}
