/*
 * Base class for the play tests. Its constructor points the game's save folder into a new
 * temporary directory and starts the host. Dispose deletes that directory and fails the test if
 * any script error was recorded. The helpers drive the host with text commands and read the
 * player, the boss, open panels and on-screen widgets through the game's singletons.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host anew: a fresh engine and singletons, fixed random rolls and a
/// temporary data folder. No script may have thrown by the end.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Each test instance gets its own folder, and Dispose deletes it with everything the game
    /// wrote, so saved ranks never carry over from one test to the next.
    /// </summary>
    protected readonly string dataDir = Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// The two parts are joined by plain concatenation with no separator. With persistentDataPath
    /// set to dataDir/data, this gives dataDir/databyJson.json, a file beside the data folder
    /// rather than inside it. WriteRanks builds the same name.
    /// </summary>
    protected string RankFile => Application.persistentDataPath + "byJson.json";

    protected GameTest()
    {
        Application.persistentDataPath = Path.Combine(dataDir, "data");
        Restart();
    }

    protected void Restart()
    {
        // This clears the static instance field of every type whose direct base is the generic
        // SingletonBase, so the host start below builds new managers instead of reusing the
        // previous test's managers.
        foreach (Type t in typeof(UIManager).Assembly.GetTypes().Where(t => t.BaseType?.Name == "SingletonBase`1"))
        {
            t.BaseType.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        Host.Start(1);
    }

    public void Dispose()
    {
        Directory.Delete(dataDir, true);
        // This check runs after the folder is deleted, so a test that fails here still leaves no
        // temporary files behind.
        Assert.Empty(Engine.errors);
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            // Host.Do gives null when the command ran; any other result fails the test at that
            // command.
            Assert.Null(Host.Do(line));
        }
    }

    protected static Player Player => GameManager.GetInstance().player;
    protected static Boss Boss => GameManager.GetInstance().boss;
    protected static bool Shown(string name) => Host.OnScreen(name) != null;
    protected static bool Open(string panel) => UIManager.GetInstance().panelDic.ContainsKey(panel);
    protected static int BatsOut => UnityEngine.Object.FindObjectsOfType<Enemy>().Length;
    /// <summary>
    /// The first looping audio source is taken as the music. If there is none, First throws.
    /// </summary>
    protected static string Music => UnityEngine.Object.FindObjectsOfType<AudioSource>().First(a => a.loop).clip.name;

    protected static int Hearts => Host.OnScreen("HeartBox").transform.GetComponentsInChildren<Image>().Length;
    protected static string Text(string name) => Host.OnScreen(name).GetComponent<Text>().text;

    protected void StartGame() => Do("click btn_Start", "wait 0.1");

    /// <summary>The bat that was spawned nearest to x.</summary>
    protected static Enemy Bat(float x) => UnityEngine.Object.FindObjectsOfType<Enemy>().OrderBy(b => Math.Abs(b.originPos.x - x)).First();

    protected void BecomeJoker()
    {
        Do("wait 0.3");
        Player.ChangeRage(Player.maxRage);
        Do("click Btn_Joker");
    }

    protected void WinNow()
    {
        for (int i = 0; i < Boss.maxHp; i++)
        {
            Boss.BeHurt();
        }
        Do("wait 1.1");
    }

    protected static void Place(Vector3 position)
    {
        Player.transform.position = position;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    protected static void WriteRanks(params int[] scores) =>
        File.WriteAllLines(Application.persistentDataPath + "byJson.json",
            scores.Select((s, i) => JsonUtility.ToJson(new Data("p" + i, 60 + i, s))));
}
