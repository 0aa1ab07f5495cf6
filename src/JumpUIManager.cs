/*
 * Switches between the menu, game and game-over panels, keeping exactly one of the three active.
 * Start opens the menu, and instance is set in Awake so other scripts can call it.
 */
using UnityEngine;
using UnityEngine.UI;

public class JumpUIManager : MonoBehaviour
{
    public static JumpUIManager instance;       //UIManager自己的实例
    public MenuPanelManager menu;               //继承脚本的游戏菜单的算法
    public GamePanelManager game;               //继承脚本的游戏界面的算法
    public GameOverPanelManager gameover;       //继承脚本的游戏结束界面的算法

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Unity runs Start after the Awake calls of the scene's objects, so the singletons set
        // there are ready here.
        Menu();
    }

    void Update()
    {

    }

    /// <summary>
    /// 显示游戏菜单面板
    /// </summary>
    public void Menu()
    {
        menu.gameObject.SetActive(true);              //激活菜单面板
        game.gameObject.SetActive(false);             //游戏界面関闭
        gameover.gameObject.SetActive(false);         //游戏结束界面関閉
    }

    /// <summary>
    /// 显示游戏界面
    /// </summary>
    public void Game()
    {
        menu.gameObject.SetActive(false);              //菜单界面関閉
        game.gameObject.SetActive(true);               // 激活游戏面板
        gameover.gameObject.SetActive(false);          //游戏结束界面関閉
    }

    /// <summary>
    /// 游戏结束界面
    /// </summary>
    public void GameOver()
    {
        menu.gameObject.SetActive(false);              //菜单界面関閉
        game.gameObject.SetActive(false);              //游戏界面関閉
        // Activating this panel fires GameOverPanelManager.OnEnable, which chooses between the
        // revival and results views.
        gameover.gameObject.SetActive(true);         //激活游戏结束面板
    }
}
