/*
 * Shows the saved leaderboard. Start loads the row prefab, finds the row container and fills in
 * one row per saved record with its name, score and time. The clear button deletes the saved data
 * and destroys the displayed rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankPanel : BasePanel
{
    Transform control_Rank;
    

    public GameObject rankGrid;

    void Start()
    {
        rankGrid = Resources.Load<GameObject>("UI/rankGrid");
        control_Rank = transform.Find("Rank").Find("control_Rank");

       GetControl<Button>("btn_Back").onClick.AddListener(()=>
        {
            UIManager.GetInstance().HidePanel("RankPanel");
            
        });

         GetControl<Button>("btn_Clear").onClick.AddListener(()=>
        {
            SaveManager.GetInstance().DeleteData();

            // Destroy is deferred to the end of the frame, so childCount stays the same during
            // this loop and every row gets visited.
            for (int i = 0; i < control_Rank.childCount; i++)
            {
                Destroy(control_Rank.GetChild(i).gameObject);
            }
        });

        UpdateRankDatas();
    }

    public void UpdateRankDatas()
    {
        

        // Rows are appended, so calling this again without clearing adds duplicate rows.
        for (int i = 0; i < SaveManager.GetInstance().Datas.Count; i++)
        {
            GameObject grid = Instantiate(rankGrid,control_Rank);
            grid.transform.Find("Name").GetComponent<Text>().text = SaveManager.GetInstance().Datas[i].name;
            grid.transform.Find("Score").GetComponent<Text>().text = SaveManager.GetInstance().Datas[i].gameScore.ToString();
            grid.transform.Find("Time").GetComponent<Text>().text = SaveManager.GetInstance().Datas[i].gameTime.ToString();
        }
         
    }

    public override void ShowMe()
    {
        base.ShowMe();
    }
}
