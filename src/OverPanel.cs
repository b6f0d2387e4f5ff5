using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OverPanel : BasePanel
{
    void Start()
    {
        // Same as WinPanel: restart the level or go back to the menu.
        GetControl<Button>("btn_ReStart").onClick.AddListener(()=>{
            UIManager.GetInstance().HidePanel("GamePanel");
            UIManager.GetInstance().HidePanel("JoyStickPanel");
            UIManager.GetInstance().HidePanel("OverPanel");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        });

        GetControl<Button>("btn_Quit").onClick.AddListener(()=>{
            UIManager.GetInstance().HidePanel("GamePanel");
            UIManager.GetInstance().HidePanel("OverPanel");
            SceneManager.LoadScene("MainScene");
        });
    }
}
