/*
 * Runs one kick round of the football game. Start pays offline coins and keeps a minute stamp
 * saved each second. Update refreshes the upgrade, coin and distance UI, and handles the single
 * tap that stops the aiming pointer, plays the run-up and later calls KickBall through the tween's
 * completion. Aiming within a tight angle of straight ahead counts as perfect and raises a
 * multiplier. Other code calls UpdateMaps to recycle ground tiles and EndGame to price the round
 * and open the end panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Manager : MonoBehaviour
{
    public static Manager Instance;
    //指针动画控制器
    [SerializeField]
    DOTweenAnimation pointDO;
    [SerializeField]
    DOTweenAnimation manDO;
    [SerializeField]
    Transform pointTr;
    [SerializeField]
    Animator manAnim;
    [SerializeField]
    Football football;
    [SerializeField]
    EndPanel endPanel;
    //检测完美的次数
    static int perfectCount = 0;
    //检测完美额外给的倍数
    float extraTimes;
    [SerializeField]
    List<GameObject> mapList;
    [SerializeField]
    Text[] levels;
    [SerializeField]
    Text[] costs;
    //滑条
    [SerializeField]
    Slider slider;
    //距离文字
    [SerializeField]
    Text txtDist;
    //金币显示
    [SerializeField]
    Text txtCoin;
    //文字
    [SerializeField]
    Text txtTargetDist;
    [SerializeField]
    Text txtTargetTips;
    [SerializeField]
    Text txtHitpp;
    //离线奖励
    [SerializeField]
    GameObject offCoinPanel;
    [SerializeField]
    Text txtOffcoin1;
    [SerializeField]
    Text txtOffcoin2;
    //完美提示
    [SerializeField]
    GameObject perfectTips;
    [SerializeField]
    Image imgTips;
    [SerializeField]
    Text txtUpTips;
    [SerializeField]
    Sprite[] sprtips;
    //音频
    [SerializeField]
    AudioSource ausour;
    [SerializeField]
    AudioClip[] aclips;
    /// <summary>
    /// Cleared on the first tap and never set again here, so each scene instance accepts one kick.
    /// </summary>
    private bool isTouch = true;
    //离线奖励金币数
    int offCoin;
    //检测是否完美
    bool isperfect;
    void Awake()
    {
        Instance = this;
    }
    private void Start()
    {
        // Minutes counted from the start of the current year; SaveLastTime stores the same
        // formula, and a missing stored value defaults to now, which gives no reward.
        float now = (DateTime.Now.DayOfYear*1440 + DateTime.Now.Hour*60 + DateTime.Now.Minute);
        float lastTime = PlayerPrefs.GetFloat("LastTime", now);
        // Pays only after more than 30 minutes away: whole hours are counted, plus half an hour if
        // more than 10 minutes remain, e.g. 135 minutes is 2 hours and 15 minutes, so t = 2.5.
        if (now - 30 > lastTime)
        {
            float t = (int)((now - lastTime) / 60f);
            if ((int)(now - lastTime) - t * 60 > 10)
            {
                t += 0.5f;
            }
            // Base of 200 coins per hour grows 30% per offline level; at level 1, t = 2.5 gives
            // 500, and the double button would give 1000.
            offCoin = Mathf.RoundToInt(200f * Mathf.Pow(1.3f, PlayerData.Instance.OfflineLevel - 1)*t);
            offCoinPanel.SetActive(true);
            txtOffcoin1.text = offCoin.ToString();
            txtOffcoin2.text = (offCoin * 2).ToString();
        }
        else
        {
            ausour.PlayOneShot(aclips[0]);
        }
        // The stamp is refreshed every real-time second, so the value left when the game stops is
        // the last moment it ran.
        StartCoroutine(SaveLastTime());
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Lobby");
            SDK_Manager.instance.ShowNative();
        }
        // Labels are rebuilt every frame from PlayerData, which reads PlayerPrefs on each access,
        // so purchases made elsewhere show at once.
        levels[0].text = PlayerData.Instance.PowerLevel.ToString();
        levels[1].text = PlayerData.Instance.SpeedLevel.ToString();
        levels[2].text = PlayerData.Instance.BouncinessLevel.ToString();
        levels[3].text = PlayerData.Instance.OfflineLevel.ToString();
        // Upgrade price is 200 raised 20% per level, e.g. level 3 costs round(200 × 1.44) = 288.
        costs[0].text = Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.PowerLevel - 1)).ToString();
        costs[1].text = Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.SpeedLevel - 1)).ToString();
        costs[2].text = Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.BouncinessLevel - 1)).ToString();
        costs[3].text = Mathf.RoundToInt(200 * Mathf.Pow(1.2f, PlayerData.Instance.OfflineLevel - 1)).ToString();
        txtDist.text = football.distance.ToString();
        txtCoin.text = PlayerData.Instance.Coin.ToString();
        txtTargetDist.text = PlayerData.Instance.TargetDistance.ToString();
        // The slider fills as a fraction of the saved target, which defaults to 300.
        slider.value = football.distance / PlayerData.Instance.TargetDistance;
        if (Input.GetMouseButtonDown(0))
        {
            if (isTouch)
            {
                isTouch = false;
                pointDO.DOPause();
                manDO.DOPlay();
                manAnim.SetInteger("State", 1);
                manDO.onComplete.AddListener(() => { manAnim.SetInteger("State", 2); Invoke("KickBall", 0.6f); });
                // A dot product above 0.9997 means the pointer is within about 1.4 degrees of
                // world forward.
                if (Vector3.Dot(pointTr.forward, Vector3.forward) > 0.9997f)
                {
                    isperfect = true;
                    StartCoroutine(ShowTips());
                    // Picks the tip sprite by the streak before this hit, capped at index 5, so
                    // sprtips needs six entries; the static perfectCount carries the streak across
                    // scene reloads.
                    imgTips.sprite = perfectCount <= 5 ? sprtips[perfectCount] : sprtips[5];
                    perfectCount++;
                    // The multiplier for streaks 1, 2, 3 and 4 is 1.5, 2, 3 and 4, shown as 150,
                    // 200, 300 and 400.
                    if (perfectCount <= 2) {
                        extraTimes = 1f + 0.5f * perfectCount;
                        txtUpTips.text = (extraTimes * 100).ToString();
                    }
                    else
                    {
                        extraTimes = 2f + 1f * (perfectCount - 2);
                        txtUpTips.text = (extraTimes * 100).ToString();
                    }

                }
                else
                {
                    // A miss ends the streak and zeroes the perfect multiplier, so EndGame gives
                    // no perfect coins.
                    isperfect = false;
                    perfectCount = 0;
                    extraTimes = 0;
                }
            }
        }
    }

    IEnumerator ShowTips()
    {
        perfectTips.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        perfectTips.SetActive(false);
    }
    IEnumerator SaveLastTime()
    {
        while (true)
        {
            //记录玩家上次退出游戏时间戳
            float now = (DateTime.Now.DayOfYear * 1440 + DateTime.Now.Hour * 60 + DateTime.Now.Minute);
            PlayerPrefs.SetFloat("LastTime", now);
            yield return new WaitForSecondsRealtime(1f);
        }
    }
    //击打足球
    void KickBall()
    {
        //音效
        if (isperfect)
        {
            ausour.PlayOneShot(aclips[2]);
        }
        else
        {
            ausour.PlayOneShot(aclips[1]);
        }
        // Rotating by -30 degrees about the world X axis lifts the aim direction 30 degrees upward
        // before it is handed to the ball.
        football.KickBall(Quaternion.Euler(-30f, 0, 0) * pointTr.forward);
    }
    //更新场景地图
    public void UpdateMaps()
    {
        // Treats mapList as a ring: the oldest tile is moved to the last tile's NextPoint child,
        // appended, then removed from the front, so the list stays ordered oldest first.
        GameObject go = mapList[0];
        go.transform.position = mapList[mapList.Count - 1].transform.Find("NextPoint").position;
        mapList.Add(go);
        mapList.RemoveAt(0);
    }
    //游戏结束
    public void EndGame()
    {
        float dis = football.distance;
        if (dis < 150f)
        {
            // Each distance band picks a random percentage in its own range, e.g. 600 falls in the
            // 500 to 800 band and shows 20 to 35.
            txtHitpp.text = Mathf.RoundToInt((UnityEngine.Random.Range(0.00f, 0.05f)) * 100).ToString();
        }
        else if (dis < 300f)
        {
            txtHitpp.text = Mathf.RoundToInt((UnityEngine.Random.Range(0.05f, 0.10f)) * 100).ToString();
        }
        else if (dis < 500f)
        {
            txtHitpp.text = Mathf.RoundToInt((UnityEngine.Random.Range(0.10f, 0.20f)) * 100).ToString();
        }
        else if (dis < 800f)
        {
            txtHitpp.text = Mathf.RoundToInt((UnityEngine.Random.Range(0.20f, 0.35f)) * 100).ToString();
        }
        else if (dis < 1000f)
        {
            txtHitpp.text = Mathf.RoundToInt((UnityEngine.Random.Range(0.35f, 0.50f)) * 100).ToString();
        }
        else if (dis < 2000f)
        {
            txtHitpp.text = Mathf.RoundToInt((UnityEngine.Random.Range(0.50f, 0.60f)) * 100).ToString();
        }
        else if (dis < 3000f)
        {
            txtHitpp.text = Mathf.RoundToInt((UnityEngine.Random.Range(0.60f, 0.75f)) * 100).ToString();
        }
        else if (dis < 4000f)
        {
            txtHitpp.text = Mathf.RoundToInt((UnityEngine.Random.Range(0.75f, 0.85f)) * 100).ToString();
        }
        else if (dis < 5000f)
        {
            txtHitpp.text = Mathf.RoundToInt((UnityEngine.Random.Range(0.85f, 0.90f)) * 100).ToString();
        }
        else if (dis < 6000f)
        {
            txtHitpp.text = Mathf.RoundToInt((UnityEngine.Random.Range(0.90f, 0.95f)) * 100).ToString();
        }
        else if (dis < 7000f)
        {
            txtHitpp.text = Mathf.RoundToInt((UnityEngine.Random.Range(0.95f, 0.99f)) * 100).ToString();
        }
        else
        {
            txtHitpp.text = 99.ToString();
        }

        // The base reward is 72% of the distance, e.g. 600 gives 432; the other rewards scale it
        // by the ball's multiplier and the perfect multiplier.
        int coins = Mathf.RoundToInt(dis * 0.72f);
        int doubleCoins = Mathf.RoundToInt(coins * football.extraTimes);
        int perfectCoins = Mathf.RoundToInt(coins * extraTimes);
        int targetCoins = 0;
        if (dis < PlayerData.Instance.TargetDistance)
        {
            txtTargetTips.enabled = false;
        }
        else
        {
            txtTargetTips.enabled = true;
            //更新目标距离，自动+2000米
            PlayerData.Instance.TargetDistance = Mathf.RoundToInt((dis / 1000f + 2) * 1000);
            targetCoins = coins;
        }
        SDK_Manager.instance.ShowInsert();
        endPanel.ShowResult(coins, doubleCoins, perfectCoins, targetCoins);
    }
    //离线金币
    public void GetOffCoin()
    {
        PlayerData.Instance.Coin += offCoin;
        offCoinPanel.SetActive(false);
        ausour.PlayOneShot(aclips[0]);
    }
    //离线金币翻倍
    public void GetDoubleOffCoin()
    {
        // The doubled coins are added right after the video request, not tied to any result from
        // it.
        SDK_Manager.instance.ShowVideoStatic();
        PlayerData.Instance.Coin += offCoin * 2;
        offCoinPanel.SetActive(false);
        ausour.PlayOneShot(aclips[0]);
    }
}
