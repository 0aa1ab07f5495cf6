/*
 * Appends new piles to the path. Each copy of inkCharger is parented here, placed 2 units beyond
 * the last child along z at a random x from -1 to 1, named with a running counter, and added to
 * woodenPileList, which JumpGameStatusManager reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class WoodenPileManager : MonoBehaviour
{
    public static WoodenPileManager instance;
    public GameObject inkCharger;
    public JumpPlayerContrller player;
    public List<WoodenPileContrller> woodenPileList;
    private int number;


    private void Awake()
    {
        instance = this;
        number = 0;
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 生成木墩
    /// </summary>
    public void SpwanInkWoodenPile()
    {
        //取得生成的位置
        float spawnPointZ = transform.GetChild(transform.childCount-1).position.z + 2;
        // The last child is the most recently added pile, since each new one is parented here
        // after the others; at least one child must exist.
        float spawnPointX = Random.Range(-1f, 1f);
        Vector3 spawnPoisiton = new Vector3(spawnPointX, 0, spawnPointZ);
        GameObject inkWoodenPile = Instantiate(inkCharger, transform);
        inkWoodenPile.name = "WoodenPile" + number;
        number++;
        inkWoodenPile.transform.position = spawnPoisiton;
        //添加到列表中
        woodenPileList.Add(inkWoodenPile.GetComponent<WoodenPileContrller>());
    }

    public void StartGame()
    {

    }
}
