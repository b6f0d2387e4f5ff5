using UnityEngine;

/// <summary>
/// Player reads originHP and originRage from here at start.
/// </summary>
public class MainManager : MonoSingleton<MainManager>
{
    //是否购买
    public bool isBuyed = false;
    //购买后或者游戏初始化的心填充到最大
    public int maxHP;

    //初始属性
    public int originHP;
    public int originRage;
    //购买后属性
    public int buyHP;
    public int BuyRage;


    public int bossMaxHP;
     void Start()
    {
        // The first menu's MainManager carries its values into GameScene and back.
        if (GetInstance() == this)
        {
            DontDestroyOnLoad(gameObject);
        }
        SingletonBase<UIManager>.GetInstance().ShowPanel<MainPanel>("MainPanel", E_UI_Layer.Bot);
        // The leaderboard file is loaded when the menu opens.
        SingletonBase<SaveManager>.GetInstance().InitDatas();

    }

}
