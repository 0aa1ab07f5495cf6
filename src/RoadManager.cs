/*
 * Recycles the road pieces under this object. During play, once the player is 20 units past the
 * oldest piece, that piece is destroyed and a fresh copy of the road prefab is placed one piece
 * length beyond the newest.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadManager : MonoBehaviour
{
    //防止生成多块黑色木板
    private bool canSpawn;
    public GameObject road;
    public List<Transform> roadList;
    public Transform player;

    // Start is called before the first frame update
    void Start()
    {
        canSpawn = true;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // Children are taken in hierarchy order, which must run from nearest to farthest.
        for (int i = 0; i < transform.childCount; i++)
        {
            roadList.Add(transform.GetChild(i));
        }
    }

    // Update is called once per frame
    void Update()
    {
        //人物距离第一块黑色木板的距离
        if (JumpGameStatusManager.Instance.gamestate == JumpGameStatusManager.GameState.GAME && (player.position.z - roadList[0].position.z) >= 20 && canSpawn)
        {
            SpawnBlackboard();
        }
    }

    //生成新的黑色木板
    private void SpawnBlackboard()
    {
        canSpawn = false;
        Transform road = roadList[0];
        //移除第一块黑色木板
        roadList.Remove(road);
        // After the removal, the new piece goes 18.18 beyond the last remaining one, so local z
        // 36.36 gives 54.54; at least one other piece must remain.
        Destroy(road.gameObject);
        //计算新生成黑色木板的的z轴位置
        float newRoadPositionZ = roadList[roadList.Count - 1].localPosition.z + 18.18f;
        //消除出生异常的问题
        GameObject newBlackboard = Instantiate(this.road, transform);
        //生成新的黑色木板
        newBlackboard.transform.localPosition = new Vector3(0, 0, newRoadPositionZ);
        //添加到列表
        roadList.Add(newBlackboard.transform);
        canSpawn = true;
    }
}
