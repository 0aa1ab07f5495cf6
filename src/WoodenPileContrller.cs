/*
 * Controls one pile of the jump path. On Start it uses the player's score to roll whether the pile
 * slides side to side or may instead carry an obstacle and a diamond; piles with notSpwanObstacle
 * set skip the roll. DelayDestroy removes the pile after a short wait or after a perfect-landing
 * effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WoodenPileContrller : MonoBehaviour
{
    //一些值的初始化
    public bool notSpwanObstacle;
    public Transform spawnPoint;
    private float speed = 1;
    public GameObject effectImage;
    public GameObject Diamond;
    public GameObject[] obstacleList;
    public Transform[] DiamondOrObstacleSpwanPoint;
    public bool isMoveType;
    private float startPoint;
    private float startTime;
    private float targetPoint;

    // Start is called before the first frame update
    void Start()
    {
        effectImage.SetActive(false);
        // A child named "dunzi" must exist; it is tagged "WoodenPile" at runtime.
        transform.Find("dunzi").tag = "WoodenPile";
        //判断怎么生成物件,或者不生成
        if (!notSpwanObstacle)
        {
            //判断难度2

            int pointNumber = GameObject.FindGameObjectWithTag("Player").GetComponent<JumpPlayerContrller>().score;
            // Below 100 points there is a 3% move chance and a 10% obstacle chance, then 4/14 up
            // to 200, 5/17 up to 300, and 6/24 from 300 on.
            if (pointNumber < 100)
            {
                SpwanItem(3, 10);
            }
            else if (pointNumber >= 100 && pointNumber < 200)
            {
                SpwanItem(4, 14);
            }
            else if (pointNumber >= 200 && pointNumber < 300)
            {
                SpwanItem(5, 17);
            }
            else if (pointNumber >= 300)
            {
                SpwanItem(6, 24);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        //当该平台会移动时
        if (isMoveType)
        {
            // Lerp clamps its factor, so with speed 1 the pile reaches its target one second after
            // startTime; y is pinned to 0.
            float x = Mathf.Lerp(startPoint, targetPoint, speed * (Time.time - startTime));
            transform.position = new Vector3(x, 0, transform.position.z);
            //平台移动时
            if (Mathf.Abs(x) >= 1)
            {
                // For example, a pile starting at 0.4 moves toward -1, then from -1 toward 1, and
                // keeps sweeping across x -1 to 1.
                targetPoint = -targetPoint;
                startPoint = x;
                startTime = Time.time;
            }
        }
    }

    public void DelayDestroy(bool isPerfect)
    {
        StartCoroutine(DelayDes(isPerfect));
    }

    IEnumerator DelayDes(bool isPerfect)
    {
        //假如是完美的下落，出现动画
        if (isPerfect)
        {
            effectImage.SetActive(true);
            float x = effectImage.transform.localScale.x;
            Color newColor = effectImage.GetComponent<SpriteRenderer>().color;
            float alph = newColor.a;
            float startTime = Time.time;
            // Because the factor doubles the elapsed time, scale grows from 0.15 to 0.3 and alpha
            // falls from 1 to 0.2 over 0.5 s, and the loop ends once scale reaches 0.3.
            while (x < 0.3f)
            {
                x = Mathf.Lerp(0.15f, 0.3f, 2 * (Time.time - startTime));
                alph = Mathf.Lerp(1, 0.2f, 2 * (Time.time - startTime));
                effectImage.transform.localScale = new Vector3(x, x, 1);
                newColor.a = alph;
                effectImage.GetComponent<SpriteRenderer>().color = newColor;
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
        }
        Destroy(gameObject);
    }

    //根据值判断该生成什么物体
    private void SpwanItem(int moveProbability,int obstacleProbability)
    {
        //会生成会移动的木墩
        if (Random.Range(0, 100) < moveProbability)
        {
            startTime = Time.time;
            startPoint = transform.position.x;
            // The pile heads first to the opposite edge, and an x of exactly 0 heads to +1.
            if (startPoint > 0)
            {
                targetPoint = -1;
            }
            else
            {
                targetPoint = 1;
            }
            isMoveType = true;
        }
        //生成障碍物
        else
        {
            int obstacleRoll = Random.Range(0, 100);
            int diamondRoll = Random.Range(0, 100);
            int type1 = Random.Range(0, 2);
            int type2 = Random.Range(0, 2);
            // The obstacle roll and the 3% diamond roll are independent, so a pile can get both,
            // one or neither.
            if (obstacleRoll < obstacleProbability)
            {
                Instantiate(obstacleList[type1], DiamondOrObstacleSpwanPoint[type2]);
            }
            if (diamondRoll < 3)
            {
                // The diamond takes the other spawn point, so it never shares a spot with an
                // obstacle; two obstacle prefabs and two spawn points are needed.
                type2 = type2 == 1 ? 0 : 1;
                Instantiate(Diamond, DiamondOrObstacleSpwanPoint[type2]);
            }
        }
    }
}
