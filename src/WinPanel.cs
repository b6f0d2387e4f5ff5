/*
 * Victory screen that shows the final time and score as whole numbers and freezes the game while
 * open by setting timeScale to 0, restoring 1 on hide. Save opens the save panel on the system
 * layer, and quit hides the game and win panels and loads the main scene. Restart hides all
 * gameplay panels and reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinPanel : BasePanel
{

    void Start()
    {
        GetControl<Button>("btn_Save").onClick.AddListener(()=>{
        UIManager.GetInstance().ShowPanel<SavePanel>("SavePanel",E_UI_Layer.System,null);
        });

        GetControl<Button>("btn_Quit").onClick.AddListener(()=>{
            UIManager.GetInstance().HidePanel("GamePanel");
            UIManager.GetInstance().HidePanel("WinPanel");
            SceneManager.LoadScene("MainScene");
        });

        GetControl<Button>("btn_ReStart").onClick.AddListener(()=>{
            UIManager.GetInstance().HidePanel("GamePanel");
            UIManager.GetInstance().HidePanel("OverPanel");
            UIManager.GetInstance().HidePanel("JoyStickPanel");
            UIManager.GetInstance().HidePanel("WinPanel");
            // Reloading by build index restarts whichever scene is active without naming it.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        });  

        GetControl<Text>("txt_Time").text =  ((int)GameManager.GetInstance().gameTime).ToString();
        GetControl<Text>("txt_Score").text = ((int)GameManager.GetInstance().score).ToString();  
        
    }

    void Update()
    {
        
    }

    public override void ShowMe()
    {
        base.ShowMe();
        Time.timeScale = 0;
    }

    public override void HideMe()
    {
        base.HideMe();
        Time.timeScale = 1;
    }
}
