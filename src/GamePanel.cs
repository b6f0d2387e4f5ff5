/*
 * Builds and refreshes the in-game HUD: one heart object per maximum HP, a boss health bar hidden
 * until shown, a rage bar, and timer and score text updated every frame. Start registers the panel
 * with GameManager so other code can call the update methods, which therefore rely on Start having
 * run. The heart list is built once from MainManager's maxHP, and UpdateHeartUI then toggles
 * hearts to match the player's current HP.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GamePanel : BasePanel
{
    Transform heartBox;
    GameObject heartImage;
    List<GameObject> heartList = new List<GameObject>();

    GameObject BatManHealthBar;
    Image bossFillImage;

    void Start()
    {
        heartBox = transform.Find("HeartBox");
        BatManHealthBar = transform.Find("BatManHealthBar").gameObject;
        bossFillImage = BatManHealthBar.transform.Find("HealthBar").GetComponent<Image>();
        BatManHealthBar.SetActive(false);

        heartImage = Resources.Load<GameObject>("Prefabs/HeartImage");
        for (int i = 0; i < MainManager.GetInstance().maxHP; i++)
        {
            GameObject obj =  Instantiate(heartImage,heartBox);
            heartList.Add(obj);
        }

        GetControl<Button>("btn_pause").onClick.AddListener(()=>{
            UIManager.GetInstance().ShowPanel<PausePanel>("PausePanel",E_UI_Layer.Top,null);
        });
        
        GameManager.GetInstance().gamePanel = this;
        UpdateHeartUI();
        UpdatePlayerRage();
    }

    protected void Update()
    {    
        // The int cast truncates to whole units, so 12.9 displays as 12.
        GetControl<Text>("txt_Timer").text = ((int)GameManager.GetInstance().gameTime).ToString();
        GetControl<Text>("txt_Score").text = ((int)(GameManager.GetInstance().score)).ToString();
    }

    public override void ShowMe()
    {
        base.ShowMe();
    }

    public override void HideMe()
    {
        base.HideMe();
    }

    public void UpdateHeartUI()
    {

        // All hearts are hidden first so lost HP disappears, then the first currentHP are shown,
        // so currentHP 2 of 5 shows two. currentHP must not exceed the number of hearts built in
        // Start.
        foreach (GameObject img in heartList)
        {
            img.SetActive(false);
        }
        // 根据当前生命值显示相应的星星数量
        for (int i = 0; i < GameManager.GetInstance().player.currentHP; i++)
        {
            heartList[i].SetActive(true);
        }
    }

    public void ShowBatManHealthBar()
    {
        BatManHealthBar.SetActive(true);
        bossFillImage = BatManHealthBar.transform.Find("HealthBar").GetComponent<Image>();
        UpdateBossHealthBar();
    }
    public void UpdateBossHealthBar()
    {
        // The float cast avoids integer division, so 30 of 100 gives 0.3 rather than 0.
        bossFillImage.fillAmount = GameManager.GetInstance().boss.currentHP/(float)GameManager.GetInstance().boss.maxHp;
    }

    public void UpdatePlayerRage()
    {
        GetControl<Image>("RageBar").fillAmount = GameManager.GetInstance().player.rage/(float)GameManager.GetInstance().player.maxRage;
    }
}
