/*
 * Plays the game through the host's text commands: clicks, keys, stick input, slider and field
 * values, and waits in game seconds. Each test then checks the managers, the player, the boss and
 * the widgets on screen. Every test begins from the host that the base constructor started; tests
 * that need saved ranks write the file and call Restart so the menu reads it. Level places such as
 * x 32, 36, 43 and 52 are fixed points these checks rely on.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test for each part of the game, played through the host's commands.</summary>
public class PlayTests : GameTest
{
    [Fact]
    public void Menu_opens_and_reads_the_leaderboard()
    {
        // The ranks are written before Restart because the menu reads the file when the game
        // starts. The scores 50 and 300 must come back sorted from high to low.
        WriteRanks(50, 300);
        Restart();
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        Assert.True(Shown("btn_Start"));
        Assert.Equal(new[] { 300, 50 }, SaveManager.GetInstance().Datas.Select(d => d.gameScore));
    }

    [Fact]
    public void Start_builds_the_level()
    {
        StartGame();
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.False(Open("MainPanel"));
        Assert.True(Open("GamePanel") && Open("JoyStickPanel"));
        Assert.Equal(3, Hearts);
        Assert.Equal(4, BatsOut);
        Assert.Equal("FC《魂斗罗》Base", Music);
        Do("wait 1");
        Assert.Equal("1", Text("txt_Timer"));
    }

    [Fact]
    public void Leaderboard_lists_clears_and_closes()
    {
        WriteRanks(10, 30, 20);
        Restart();
        Do("click btn_Rank");
        // The file order 10, 30, 20 must appear as 30, 20, 10 in the rows' Score texts.
        Assert.Equal(new[] { "30", "20", "10" }, Host.OnScreen("control_Rank").transform.GetComponentsInChildren<Text>().Where(t => t.gameObject.name == "Score").Select(t => t.text));
        Do("click btn_Clear");
        Assert.False(File.Exists(RankFile));
        Assert.Equal(0, Host.OnScreen("control_Rank").transform.childCount);
        Do("click btn_Back");
        Assert.False(Open("RankPanel"));
    }

    [Fact]
    public void Settings_change_the_volumes()
    {
        Do("click btn_Setting", "set sld_Music 0.3", "set sld_Sound 0.5", "click btn_Close");
        Assert.Equal(0.3f, AudioMgr.GetInstance().bkValue);
        Assert.Equal(0.5f, AudioMgr.GetInstance().soundValue);
        Assert.False(Open("SettingPanel"));
        StartGame();
        Assert.Equal(0.3f, UnityEngine.Object.FindObjectsOfType<AudioSource>().First(a => a.loop).volume);
    }

    [Fact]
    public void Tutorial_shows_and_closes()
    {
        Do("click btn_Teach");
        Assert.Contains("J", Text("txt_Teach"));
        Do("click btn_Close");
        Assert.False(Open("TeachPanel"));
    }

    [Fact]
    public void Like_gives_the_next_game_more_hearts_and_rage_once()
    {
        Do("click btn_Buy", "click btn_DianZan");
        Assert.False(Host.OnScreen("txt_提示").GetComponent<Text>().enabled);
        // The first like leaves the hint hidden, and a second like shows it, so the bonus counts
        // once; the next game then starts with 5 hearts and 5 rage.
        Do("click btn_DianZan");
        Assert.True(Host.OnScreen("txt_提示").GetComponent<Text>().enabled);
        Do("click btn_Close");
        StartGame();
        Assert.Equal(5, Player.currentHP);
        Assert.Equal(5, Hearts);
        Assert.Equal(5, Player.rage);
    }

    [Fact]
    public void Quit_ends_the_run_and_go_opens_the_page()
    {
        Do("click btn_Go");
        Assert.NotNull(Application.openedURL);
        Do("click btn_Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Joystick_runs_and_turns_the_player()
    {
        StartGame();
        Do("stick 1", "wait 0.5");
        // Half a second of full right stick must bring the player to an x between 2.5 and 3.5. The
        // facing is read from the sign of localScale.x, which a left stick flips.
        Assert.InRange(Player.transform.position.x, 2.5f, 3.5f);
        Assert.True(Player.transform.localScale.x > 0);
        Do("stick -1", "wait 0.2");
        Assert.True(Player.transform.localScale.x < 0);
    }

    [Fact]
    public void Jump_from_the_ground_but_not_in_the_air()
    {
        StartGame();
        Do("key W", "wait 0.2");
        // W jumps from the ground, putting the player above y 1.2 after 0.2 s. The button pressed
        // in mid-air must not set a fresh jump speed, so velocity.y stays under 6; after landing,
        // the same button gives more than 6.
        Assert.True(Player.transform.position.y > 1.2f);
        Do("click btn_Jump");
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.y < 6);
        Do("wait 1.5", "click btn_Jump");
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.y > 6);
    }

    [Fact]
    public void Full_rage_turns_the_player_into_the_Joker_and_back()
    {
        StartGame();
        Do("wait 10");
        // Ten seconds earn one rage point, shown as a 0.1 fill. Adding 9 brings rage to 10, which
        // is enough for the Joker button to work.
        Assert.Equal(1, Player.rage);
        Assert.Equal(0.1f, Host.OnScreen("RageBar").GetComponent<Image>().fillAmount, 3);
        Assert.False(Shown("Btn_Joker"));
        Player.ChangeRage(9);
        Do("click Btn_Joker");
        Assert.True(Player.isJoker);
        Assert.Equal(Player.jokerSpeed, Player.moveSpeed);
        Assert.Equal("爱不得忘不舍-8bit", Music);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Bottle>());
        Assert.True(Shown("btn_Attack") && !Shown("Btn_Joker"));
        Do("key H");
        Assert.False(Player.isJoker || Shown("btn_Attack"));
        Assert.Equal("FC《魂斗罗》Base", Music);
    }

    [Fact]
    public void Bottle_kills_a_bat_and_hurts_the_boss()
    {
        StartGame();
        Place(new Vector3(-5, 0.5f));
        BecomeJoker();
        Do("wait 2");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Bottle>());
        Place(new Vector3(5, 0.5f));
        Do("click btn_Attack", "wait 0.5");
        // The attack bottle thrown from x 5 kills one bat: 100 points, and the bats drop from 4 to
        // 3.
        Assert.Equal(100, GameManager.GetInstance().score);
        Assert.Equal(3, BatsOut);
        Place(new Vector3(52, 0.5f));
        Do("wait 0.3");
        // Reaching x 52 starts the boss fight. The player is then put 4 units left of and 0.5
        // below the boss, so K takes it from 10 to 9 HP and its bar to 0.9.
        Place(Boss.transform.position - new Vector3(4, 0.5f));
        Do("key K", "wait 0.5");
        Assert.Equal(9, Boss.currentHP);
        Assert.Equal(0.9f, Host.OnScreen("HealthBar").GetComponent<Image>().fillAmount, 3);
    }

    [Fact]
    public void Stomp_kills_a_bat_and_bounces()
    {
        StartGame();
        Enemy bat = Bat(8);
        // Dropped from 1.4 above the bat spawned nearest x 8, the player lands on it. The bat is
        // disabled, the score is 100, rage equals attackRage, and the player bounces above y 1.5
        // with all 3 hearts.
        Place(bat.transform.position + new Vector3(0, 1.4f));
        Do("wait 0.3");
        Assert.False(bat.gameObject.activeSelf);
        Assert.Equal(100, GameManager.GetInstance().score);
        Assert.Equal(Player.attackRage, Player.rage);
        Assert.True(Player.transform.position.y > 1.5f);
        Assert.Equal(3, Player.currentHP);
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<Explosion>());
    }

    [Fact]
    public void A_bat_takes_a_heart_and_knocks_back()
    {
        StartGame();
        // Half a unit left of and below the bat, the player touches it from the side. This costs
        // one heart (3 to 2), pushes the player left, sets isSafe and sets rage to hurtRage.
        Place(Bat(8).transform.position + new Vector3(-0.5f, -0.5f));
        Do("wait 0.1");
        Assert.Equal(2, Player.currentHP);
        Assert.Equal(2, Hearts);
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.x < 0 && Player.isSafe);
        Assert.Equal(Player.hurtRage, Player.rage);
    }

    [Fact]
    public void Last_heart_lost_opens_the_game_over_panel()
    {
        StartGame();
        Player.currentHP = 1;
        Place(new Vector3(32, 0.5f));
        // With one heart left, a fall at x 32 sets death within 1.3 s, but the over panel opens
        // only within the following second.
        Do("wait 1.3");
        Assert.True(Player.isDie);
        Assert.False(Open("OverPanel"));
        Do("wait 1");
        Assert.True(Open("OverPanel"));
        Do("click btn_ReStart", "wait 0.02");
        Assert.Equal(3, Player.currentHP);
        Assert.False(Open("OverPanel"));
        Player.currentHP = 1;
        Place(new Vector3(32, 0.5f));
        // Waiting 2.5 s covers both delays, 1.3 + 1 = 2.3 s, before Quit is clicked.
        Do("wait 2.5", "click btn_Quit", "wait 0.02");
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        Assert.True(Shown("btn_Start") && !Open("GamePanel") && !Open("JoyStickPanel"));
    }

    [Fact]
    public void A_fall_costs_a_heart_and_returns_to_the_checkpoint()
    {
        StartGame();
        Place(new Vector3(36, 0.5f));
        Do("wait 0.1");
        // Passing x 36 stores the checkpoint (36, 1). A fall at x 32 then costs one heart and puts
        // the player back within half a unit of x 36, near y 0.5.
        Assert.Equal(new Vector3(36, 1), GameManager.GetInstance().savePos);
        Place(new Vector3(32, 0.5f));
        Do("wait 1.5");
        Assert.Equal(2, Player.currentHP);
        Assert.InRange(Player.transform.position.x, 35.5f, 36.5f);
        Assert.InRange(Player.transform.position.y, 0.4f, 0.6f);
    }

    [Fact]
    public void Bats_patrol_come_back_and_come_on_X()
    {
        StartGame();
        Enemy bat = Bat(8);
        for (int i = 0; i < 20; i++)
        {
            Do("wait 0.25");
            // Across 20 checks a quarter second apart (5 s in all), the bat from x 8 stays between
            // x 5.9 and 10.1.
            Assert.InRange(bat.transform.position.x, 5.9f, 10.1f);
        }
        Enemy repeat = Bat(20);
        repeat.BeHurt();
        Do("wait 4.9");
        // A hurt bat is still missing after 4.9 s and back by 5.1 s, so it returns after about 5
        // s. Key X then adds 3 bats, making 7.
        Assert.Equal(3, BatsOut);
        Do("wait 0.2");
        Assert.Equal(4, BatsOut);
        Do("key X");
        Assert.Equal(7, BatsOut);
    }

    [Fact]
    public void Saw_drops_near_the_player_and_hurts()
    {
        StartGame();
        Do("wait 0.5");
        Transform saw = GameObject.FindObjectOfType<Saw>().transform;
        Assert.Equal(4, saw.position.y);
        Place(new Vector3(43, 0.5f));
        Do("wait 0.1");
        Assert.Equal(RigidbodyType2D.Dynamic, saw.GetComponent<Rigidbody2D>().bodyType);
        Do("wait 1");
        Assert.InRange(saw.position.y, 0.4f, 0.6f);
        Assert.Equal(saw.localPosition, saw.parent.GetComponent<LineRenderer>().positions[1]);
        Place(new Vector3(46.5f, 0.5f));
        Do("wait 0.1");
        Assert.Equal(2, Player.currentHP);
    }

    [Fact]
    public void Boss_music_then_chase_dash_summon_and_dart()
    {
        StartGame();
        Place(new Vector3(52, 0.5f));
        Do("wait 0.1");
        Assert.Equal("門倉聡 (かどくら さとし) - お尋ね者との戦い", Music);
        Assert.True(Shown("HealthBar"));
        bool chased = false, dashed = false, summoned = false, darted = false;
        for (int i = 0; i < 600 && !(chased && dashed && summoned && darted); i++)
        {
            // On each 0.02 s step, the player is kept 3 units left of the boss, or 6 when it can
            // dart, and refilled to 3 hearts. The loop runs at most 600 steps (12 s) until all
            // four behaviours have been seen.
            Place(new Vector3(Boss.transform.position.x - (Boss.isCanDart ? 6 : 3), 0.5f));
            Player.currentHP = 3;
            Do("wait 0.02");
            chased |= Boss.currentState is ChaseState_Boss;
            dashed |= UnityEngine.Object.FindObjectsOfType<BatManDash>().Length > 0;
            summoned |= !Boss.isCanSkill;
            darted |= UnityEngine.Object.FindObjectsOfType<Dart>().Length > 0;
        }
        Assert.True(chased && dashed && summoned && darted);
    }

    [Fact]
    public void Boss_death_shows_the_win_panel_and_freezes()
    {
        StartGame();
        GameManager.GetInstance().score = 300;
        Do("wait 5");
        for (int i = 0; i < 10; i++)
        {
            Boss.BeHurt();
        }
        Assert.IsType<DieState_Boss>(Boss.currentState);
        Do("wait 0.9");
        Assert.False(Open("WinPanel"));
        Do("wait 0.2");
        Assert.True(Open("WinPanel"));
        Assert.Equal(0, Time.timeScale);
        // From the start click, 0.1 + 5 + 0.9 + 0.2 = 6.2 s have passed, and the panel shows 6.
        Assert.Equal("6", Text("txt_Time"));
        Assert.Equal("1293", Text("txt_Score"));
    }

    [Fact]
    public void Saved_score_goes_to_the_file_and_the_leaderboard()
    {
        StartGame();
        WinNow();
        Do("click btn_Save", "set input_Name Ann", "click btn_Sure");
        Assert.False(Open("SavePanel"));
        // The temporary folder starts empty, so Ann is the only saved record, both in the file and
        // in the leaderboard.
        Assert.Contains("\"Ann\"", File.ReadAllText(RankFile));
        Assert.Equal("Ann", SaveManager.GetInstance().Datas.Single().name);
    }

    [Fact]
    public void Win_panel_restarts_or_goes_back_to_the_menu()
    {
        StartGame();
        WinNow();
        Do("click btn_ReStart", "wait 0.02");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Open("WinPanel"));
        Assert.Equal(10, Boss.currentHP);
        Assert.Equal(0, GameManager.GetInstance().score);
        WinNow();
        Do("click btn_Quit", "wait 0.02");
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        Assert.True(Shown("btn_Start") && !Open("GamePanel") && !Open("JoyStickPanel"));
    }

    [Fact]
    public void Pause_freezes_and_continue_resumes()
    {
        StartGame();
        Do("stick 1", "click btn_pause");
        // The stick stays at full right through the pause. The position holds for 1 s, and within
        // 0.5 s of Continue the player is more than 2 units further right.
        Vector3 at = Player.transform.position;
        Do("wait 1");
        Assert.Equal(at, Player.transform.position);
        Do("click btn_Continue", "wait 0.5");
        Assert.True(Player.transform.position.x > at.x + 2);
    }
}
