/*
 * Wires the main menu buttons. Start loads the game scene and hides this panel, while the rank,
 * settings and tutorial buttons open panels on the top layer and buy opens its panel on the middle
 * layer. Quit exits the application, and another button opens an external page. Start also hides
 * the joystick panel whenever the menu starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainPanel : BasePanel
{
    void Start()
    {
        UIManager.GetInstance().HidePanel("JoyStickPanel");
        GetControl<Button>("btn_Start").onClick.AddListener(()=>
        {
            // LoadScene completes at the end of the frame, so the HidePanel call after it still
            // runs.
            SceneManager.LoadScene("GameScene");
            UIManager.GetInstance().HidePanel("MainPanel");
        });

        GetControl<Button>("btn_Rank").onClick.AddListener(()=>
        {
           UIManager.GetInstance().ShowPanel<RankPanel>("RankPanel",E_UI_Layer.Top,null);
        });

        GetControl<Button>("btn_Setting").onClick.AddListener(()=>
        {
            UIManager.GetInstance().ShowPanel<SettingPanel>("SettingPanel",E_UI_Layer.Top,null);
        });

        GetControl<Button>("btn_Quit").onClick.AddListener(()=>
        {
            Application.Quit();
        });
        
        GetControl<Button>("btn_Go").onClick.AddListener(()=>
        {
            Application.OpenURL("https://creator-space.example/");
        });
        GetControl<Button>("btn_Teach").onClick.AddListener(()=>
        {
            UIManager.GetInstance().ShowPanel<TeachPanel>("TeachPanel",E_UI_Layer.Top,null);
        });

        GetControl<Button>("btn_Buy").onClick.AddListener(()=>
        {
            UIManager.GetInstance().ShowPanel<BuyPanel>("BuyPanel",E_UI_Layer.Mid,null);
        });
    }

    
    void Update()
    {
        
    }

    public override void ShowMe()
    {
        base.ShowMe();
    }

    public override void HideMe()
    {
        base.HideMe();
    }
}
