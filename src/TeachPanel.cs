using UnityEngine;
using UnityEngine.UI;

public class TeachPanel : BasePanel
{
    void Start()
    {
        // The controls are written in the panel's text.
        GetControl<Button>("btn_Close").onClick.AddListener(()=>{
            UIManager.GetInstance().HidePanel("TeachPanel");
        });
    }
}
