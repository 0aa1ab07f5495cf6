/*
 * Drives a lobby screen that keeps a stack of panels, where only the top panel is active. Escape
 * steps back to the previous panel, or hands the back press to SDK_Manager once only the root
 * panel remains. Start pushes the main panel and launches two endless coroutines. One refreshes
 * the coin label from PlayerData every 0.1 s, and the other writes a minute-count timestamp to
 * PlayerPrefs every real second. Buttons load scenes, grant coins or flash a tip object, and Awake
 * exposes the component through the static Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LobbyManager : MonoBehaviour
{
    public static LobbyManager Instance;

    [SerializeField] private GameObject mainPanel;

    [SerializeField] private Text txtCoin;

    [SerializeField] private Button btnMoreCoin;
    [SerializeField] private GameObject goTips;

    /// <summary>
    /// The top entry is the visible panel, and the bottom entry, mainPanel, is never popped by
    /// HidePanel.
    /// </summary>
    private Stack<GameObject> goStack = new Stack<GameObject>();

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        ShowPanel(mainPanel);
        StartCoroutine(UpdateCoin());
        StartCoroutine(SaveLastTime());
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HidePanel();
        }
    }

    private System.Collections.IEnumerator SaveLastTime()
    {
        while (true)
        {
            // Stored as DayOfYear*1440 + Hour*60 + Minute, the minute count Manager reads; for example
            // day 10 at 03:05 gives 14400 + 180 + 5 = 14585.
            PlayerPrefs.SetFloat("LastTime", System.DateTime.Now.DayOfYear * 1440 + System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute);
            // A realtime wait keeps the timestamp updating even while Time.timeScale is zero.
            yield return new WaitForSecondsRealtime(1);
        }
    }

    private System.Collections.IEnumerator UpdateCoin()
    {
        while (true)
        {
            txtCoin.text = PlayerData.Instance.Coin.ToString();
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void GetFreeCoin()
    {
        SDK_Manager.instance.ShowVideoStatic();
        PlayerData.Instance.Coin += 1000;
        PlayerData.Instance.FreeCoinTimes--;
        // The 1000 coins are granted on this call regardless, and the button is disabled only once
        // the remaining uses fall to zero or below.
        if (PlayerData.Instance.FreeCoinTimes <= 0)
        {
            btnMoreCoin.interactable = false;
        }

        HidePanel();
    }

    public void StartGame()
    {
        SceneManager.LoadScene("Game");
    }

    public void ShowPanel(GameObject panel)
    {
        if (goStack.Count != 0)
            goStack.Peek().SetActive(false);

        panel.SetActive(true);
        goStack.Push(panel);
    }

    public void HidePanel()
    {
        // With a single entry left, popping would leave no panel visible, so the back press goes
        // to the SDK instead.
        if (goStack.Count > 1)
        {
            goStack.Pop().SetActive(false);
            goStack.Peek().SetActive(true);
        }
        else
        {
            SDK_Manager.instance.OnPressBack();
        }
    }

    public void LoadMain001()
    {
        SceneManager.LoadScene("Main001");
    }

    public void LoadMain002()
    {
        SceneManager.LoadScene("JumpGame");
    }

    public void LoadMain003()
    {
        StartCoroutine(ShowObj(goTips));
    }

    private System.Collections.IEnumerator ShowObj(GameObject go)
    {
        // Returning early while the tip is showing stops repeated taps from starting overlapping
        // timers that would hide it sooner than 0.5 s.
        if (go.activeSelf)
            yield break;

        go.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        go.SetActive(false);
    }
}
