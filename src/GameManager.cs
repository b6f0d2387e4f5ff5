/*
 * Sets up and tracks a game session. Start builds the object pools, finds the player and boss,
 * shows the game and joystick panels and places the bats. The manager keeps the running score, the
 * elapsed gameTime and the last checkpoint in savePos, and turns them into a win score and a saved
 * ranking entry.
 */
using UnityEngine;

public class GameManager : MonoSingleton<GameManager>
{
    public int InitHeart;

    public float score = 0;
    public Player player;
    public Boss boss;
    public GamePanel gamePanel;

    public float gameTime;

    public Transform spawnBatTrans;//每个子物体位置有个蝙蝠
    public RepeatSpawnBat repeatSpawnBat;//可以重复生成的蝙蝠

    public Vector3 savePos;//保存的位置
    private void Start()
    {
        // The pools must exist before anything below asks the "bat" pool for objects, so this call
        // comes first.
        MonoSingleton< PoolManager >.GetInstance().Init();
        SingletonBase<AudioMgr>.GetInstance().PlayBKMusic("FC《魂斗罗》Base");

        player = GameObject.FindObjectOfType<Player>();
        boss = GameObject.FindObjectOfType<Boss>();

        // BatPos and RepeatBatPos must be children of this object; if one is missing, Find returns
        // null and the next use throws.
        spawnBatTrans = transform.Find("BatPos");
        repeatSpawnBat = transform.Find("RepeatBatPos").GetComponent<RepeatSpawnBat>();

        repeatSpawnBat.Init();

        SingletonBase<UIManager>.GetInstance().ShowPanel<GamePanel>("GamePanel", E_UI_Layer.Bot);
        SpawnAllBats();
        //按键面板
        SingletonBase<UIManager>.GetInstance().ShowPanel<JoyStickPanel>("JoyStickPanel", E_UI_Layer.Bot);
    }
    private void Update()
    {
        gameTime += Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.X))
        {
            SpawnAllBats();
        }
    }

    public void GameOver()
    {
        SingletonBase<UIManager>.GetInstance().ShowPanel<OverPanel>("OverPanel", E_UI_Layer.Top);
        

    }
    //游戏胜利
    public void GameWin()
    {
        // A faster win scores higher, e.g. a score of 300 after 120.5 seconds becomes 300 + 1000 -
        // 120.5 = 1179.5.
        score += 1000;
        score -= gameTime;
        SingletonBase<UIManager>.GetInstance().ShowPanel<WinPanel>("WinPanel", E_UI_Layer.Mid);

    }

    //生成每一栋楼的蝙蝠
    public void SpawnAllBats()
    {
        // Places one bat at the position of each child of BatPos.
        for (int i = 0; i < spawnBatTrans.childCount; i++)
        {
            MonoSingleton<ObjectPool>.GetInstance().GetObjectFromPool("bat", spawnBatTrans.GetChild(i).position);
        }
    }



    //保存成绩
    public void SaveRank(string name)
    {
        // Both values are truncated to int for the record, e.g. 1179.5 is stored as 1179.
        SingletonBase<SaveManager>.GetInstance().SaveNewData(name, (int)gameTime, (int)score);
        SingletonBase<SaveManager>.GetInstance().SaveDataToFile();
    }

    //保存位置
    public void ChangeSavePos(Vector3 newPos)
    {
        savePos = newPos;
    }

}
