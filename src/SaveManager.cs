/*
 * Keeps the leaderboard as a list of Data records and stores it as a text file with one JSON
 * object per line. InitDatas loads and sorts the file, and SaveNewData appends only in memory.
 * SaveDataToFile sorts, keeps the top 10 and rewrites the file, so a new entry is stored only once
 * that runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

[System.Serializable]
public class Data
{
    public string name= "无名";
    public int gameTime;
    public int gameScore;
    public string level="";

    public Data(string name,int gameTime,int score)
    {
        this.name = name;
        this.gameTime = gameTime;
        this.gameScore = score;
    }
}
public class SaveManager : SingletonBase<SaveManager>
{
    public List<Data> Datas=new List<Data>();


    public void InitDatas()
    {
        Debug.Log(Application.persistentDataPath);
        if (Datas != null)
        {
            Datas.Clear();
        }
        Debug.Log("初始化排行榜数据");
        StreamReader reader;
        try
        {
            // If the file cannot be opened, for example before the first save, the list stays
            // empty and nothing is sorted.
            reader = new StreamReader(Application.persistentDataPath + "byJson.json");
        }
        catch (System.Exception e)
        {

            return;
        }
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            // Each line must be one complete Data JSON object, which is how SaveDataToFile writes
            // it.
            Datas.Add(JsonUtility.FromJson<Data>(line));
        }
        reader.Close();
        //读取数据后排序
        SortData();

    }
    //保存成绩
    public void SaveNewData(string name, int gameTime, int score)
    {
        Datas.Add(new Data(name, gameTime, score));
    }

    public void SaveDataToFile()
    {
        SortData();
        StreamWriter writer = new StreamWriter(Application.persistentDataPath + "byJson.json");
        //写入
        //先进行删除，保留排行前10的数据
        if (Datas.Count>10)
        {
            // E.g. 12 sorted entries become the first 10, and the dropped entries also leave the
            // in-memory list.
            Datas.RemoveRange(10, Datas.Count - 10);
        }
        for (int i = 0; i < Datas.Count; i++)
        {
            writer.WriteLine(JsonUtility.ToJson( Datas[i]));
            Debug.Log(Datas[i].ToString());
        }
        writer.Close();
    }
    //排序
    public void SortData()
    {
        // Highest score comes first; equal scores compare as 0, and List.Sort is not stable, so
        // tied entries can end up in any order.
        Datas.Sort((a, b) =>
        {
            if (a.gameScore > b.gameScore)
            {
                return -1;
            }
            else if (a.gameScore < b.gameScore)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        });
    }

    //删除数据

    public void DeleteData()
    {
        File.Delete(Application.persistentDataPath + "byJson.json");
        Datas.Clear();
    }
}
