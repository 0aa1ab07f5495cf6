/*
 * Updates the in-game HUD score and combo popup, and toggles the tap-to-start prompts around the
 * switch into the GAME state. Escape closes the banner and loads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePanelManager : MonoBehaviour
{
    public Text scoreText;
    public ComboPanelManager comboPanel;
    //开始游戏的渐变效果
    public GameObject tapToStartFade;
    public GameObject propmtSlider;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SDK_Manager.instance.CloseBanner();
            SceneManager.LoadScene(0);
        }
    }

    //更新数据
    public void UpdateData(int combo, int score)
    {
        // A combo of 3 shows "x3" and "+6". ComboPanelManager counts showTime down and hides the
        // popup after 1.5 s, and each new combo restarts that timer.
        if (combo > 0)
        {
            comboPanel.comboText.text = "连击数： x" + combo;
            comboPanel.getPointText.text = "+" + combo * 2;
            //让comboPanel显示
            comboPanel.showTime = 1.5f;
            comboPanel.gameObject.SetActive(true);
        }

        scoreText.text = score.ToString();
    }

    public void StartGame()
    {
        // RoadManager only recycles road pieces while the state is GAME.
        JumpGameStatusManager.Instance.gamestate = JumpGameStatusManager.GameState.GAME;
        tapToStartFade.SetActive(false);
        propmtSlider.SetActive(false);
    }

    public void BeforeStart()
    {
        tapToStartFade.SetActive(true);
        propmtSlider.SetActive(true);
    }
}
