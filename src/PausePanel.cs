using UnityEngine;
using UnityEngine.UI;

public class PausePanel : BasePanel
{
    void Start()
    {
        GetControl<Button>("btn_Continue").onClick.AddListener(()=>{
            UIManager.GetInstance().HidePanel("PausePanel");
        });
    }

    public override void ShowMe()
    {
        base.ShowMe();
        // The game stands still while the pause panel is open.
        Time.timeScale = 0;
    }

    public override void HideMe()
    {
        base.HideMe();
        Time.timeScale = 1;
    }
}
