using UnityEngine;
using UnityEngine.UI;

public class SavePanel : BasePanel
{
    void Start()
    {
        // Saves this game's time and score under the typed name, then closes.
        GetControl<Button>("btn_Sure").onClick.AddListener(()=>{
            GameManager.GetInstance().SaveRank(GetControl<InputField>("input_Name").text);
            UIManager.GetInstance().HidePanel("SavePanel");
        });
    }
}
