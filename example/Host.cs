using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the part of the Unity player: builds the scenes, runs the frames, takes the typed
/// commands and prints what the screen would show.
/// </summary>
public static class Host
{
    public const string Commands = "commands: wait S | key W|K|J|H|X | stick X | click NAME | set NAME VALUE";

    public static void Start(int seed)
    {
        Engine.Reset();
        SceneManager.buildScenes.Add(("MainScene", Scenes.BuildMainScene));
        SceneManager.buildScenes.Add(("GameScene", Scenes.BuildGameScene));
        UnityEngine.Random.InitState(seed);
        SceneManager.LoadScene("MainScene");
        Engine.Frame();
    }

    /// <summary>Runs one command; returns a line to show when it could not be done, else null.</summary>
    public static string Do(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                    for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime) && !Application.quitRequested; i++)
                    {
                        Engine.Frame();
                    }
                    return null;
                case "key" when Enum.TryParse(arg, out KeyCode key):
                    Input.PressKey(key);
                    Engine.Frame();
                    return null;
                case "stick" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float x):
                    Joystick joystick = UnityEngine.Object.FindObjectOfType<Joystick>();
                    if (joystick == null)
                    {
                        return "no joystick on screen";
                    }
                    joystick.Horizontal = Math.Clamp(x, -1, 1);
                    return null;
                case "click":
                    GameObject control = OnScreen(arg);
                    Button button = control?.GetComponent<Button>();
                    IPointerDownHandler handler = control?.GetComponent<IPointerDownHandler>();
                    if (button == null && handler == null)
                    {
                        return "no control " + arg + " on screen";
                    }
                    Engine.Frame(() =>
                    {
                        button?.onClick.Invoke();
                        handler?.OnPointerDown(new PointerEventData());
                    });
                    return null;
                case "set":
                    string[] nameValue = arg.Split(' ', 2);
                    GameObject field = OnScreen(nameValue[0]);
                    string value = nameValue.Length > 1 ? nameValue[1] : "";
                    if (field?.GetComponent<InputField>() is InputField input)
                    {
                        input.text = value;
                        return null;
                    }
                    if (field?.GetComponent<Slider>() is Slider slider && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float v))
                    {
                        slider.value = v;
                        return null;
                    }
                    return "no input field or slider " + nameValue[0] + " on screen (or not a number)";
            }
        }
        catch (Exception e)
        {
            Engine.Report(e);
            return "error: " + e.Message;
        }
        return "unknown command: " + line + " (" + Commands + ")";
    }

    /// <summary>An active object of that name in an open panel.</summary>
    public static GameObject OnScreen(string name) =>
        UIManager.GetInstance().panelDic.Values.SelectMany(p => p.GetComponentsInChildren<Transform>())
            .Select(t => t.gameObject).FirstOrDefault(g => g.name == name);

    public static string Screen()
    {
        List<string> lines = new List<string> { "== " + SceneManager.GetActiveScene().name + $", time {Time.time:0.0} s" };
        foreach (KeyValuePair<string, BasePanel> panel in UIManager.GetInstance().panelDic)
        {
            List<string> shown = new List<string>();
            foreach (Transform t in panel.Value.GetComponentsInChildren<Transform>().Skip(1))
            {
                if (t.GetComponent<Text>() is Text text && text.enabled)
                {
                    shown.Add($"{t.gameObject.name} \"{text.text}\"");
                }
                if (t.GetComponent<Image>() is Image image && t.gameObject.name != "HeartImage")
                {
                    shown.Add($"{t.gameObject.name} {image.fillAmount:0.00}");
                }
                if (t.GetComponent<Slider>() is Slider slider)
                {
                    shown.Add($"{t.gameObject.name} {slider.value:0.00}");
                }
                if (t.GetComponent<InputField>() is InputField input)
                {
                    shown.Add($"{t.gameObject.name} [{input.text}]");
                }
                if (t.gameObject.name == "HeartBox")
                {
                    shown.Add("hearts " + t.GetComponentsInChildren<Image>().Length);
                }
                if (t.GetComponent<Button>() != null || t.GetComponent<IPointerDownHandler>() != null)
                {
                    shown.Add("[" + t.gameObject.name + "]");
                }
            }
            lines.Add($"{panel.Key}: " + string.Join(", ", shown));
        }
        if (UnityEngine.Object.FindObjectOfType<Player>() is Player player)
        {
            lines.Add($"player {player.transform.position} hearts {player.currentHP} rage {player.rage}/{player.maxRage}"
                + (player.isJoker ? " Joker" : "") + (player.isDie ? " dead" : ""));
        }
        if (UnityEngine.Object.FindObjectOfType<Boss>() is Boss boss)
        {
            lines.Add($"boss {boss.transform.position} HP {boss.currentHP}/{boss.maxHp} {boss.currentState.GetType().Name}");
        }
        Enemy[] bats = UnityEngine.Object.FindObjectsOfType<Enemy>();
        if (bats.Length > 0)
        {
            lines.Add($"bats {bats.Length}: " + string.Join(" ", bats.Select(b => b.transform.position)));
        }
        foreach (AudioSource music in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.loop && a.isPlaying))
        {
            lines.Add($"music {music.clip?.name} (volume {music.volume:0.00})");
        }
        if (Application.openedURL != null)
        {
            lines.Add("opened " + Application.openedURL);
        }
        return string.Join(Environment.NewLine, lines);
    }
}
