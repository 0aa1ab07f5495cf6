/*
 * Holds the jump game's state and runs the round-start and game-over sequences across the player,
 * piles, background, camera and UI. Instance is set in Awake and read by other scripts as a scene
 * singleton. StartGame takes the player's start point from the first pile in woodenPileList, so
 * that list must not be empty.
 */
using UnityEngine;

/// <summary>
/// 管理游戏开始游戏结束所要发生的事件
/// </summary>
public class JumpGameStatusManager : MonoBehaviour
{
    public enum GameState
    {
        MENU, GAME, GAMEOVER, PAUSE
    }

    public static JumpGameStatusManager Instance;
    public GameState gamestate;
    public JumpPlayerContrller player;
    public WoodenPileManager woodenPileManager;
    public JumpBGContrller bg;
    public JumpCameraContrller camera;

    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// 游戏结束调用的函数
    /// </summary>
    public void GameOver()
    {
        gamestate = GameState.GAMEOVER;
        JumpUIManager.instance.GameOver();
    }

    /// <summary>
    /// 开始游戏时调用的函数
    /// </summary>
    public void StartGame(bool isRevival)
    {
        //刷新游戏界面
        JumpUIManager.instance.game.BeforeStart();
        //清除所有会移动的木墩的移动情况
        foreach (var item in woodenPileManager.woodenPileList)
        {
            if (item.isMoveType)
            {
                item.isMoveType = false;
            }
            // Every pile is returned to x 0 with movement off, keeping its y and z.
            item.transform.position = new Vector3(0, item.transform.position.y, item.transform.position.z);
        }

        //刷新玩家起始位置,复活起始位置
        player.StartGame(isRevival, woodenPileManager.woodenPileList[0].spawnPoint.position);
        //刷新背景起始位置
        bg.ResetPosition();
        //刷新摄像机位置
        camera.ResetCamera();
        //显示游戏界面
        JumpUIManager.instance.Game();
    }
}
