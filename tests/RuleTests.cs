/*
 * Tests drive the game through the GameTest helpers, which click buttons, press keys, wait, move
 * the player or spawn pooled objects, then check player hearts, rage and speed, boss state, scene
 * objects or the leaderboard file. Each test starts play or opens a screen first.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that play rests on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void Leaderboard_without_a_file_is_empty_and_a_save_keeps_the_best_ten()
    {
        Do("click btn_Rank");
        Assert.Empty(SaveManager.GetInstance().Datas);
        Assert.Equal(0, Host.OnScreen("control_Rank").transform.childCount);
        // Ten scores are written before the restart, so the save below makes eleven and the lowest
        // one, 100, must drop out.
        WriteRanks(100, 900, 200, 800, 300, 700, 400, 600, 500, 1000);
        Restart();
        StartGame();
        WinNow();
        Do("click btn_Save", "set input_Name Ann", "click btn_Sure");
        int[] scores = File.ReadAllLines(RankFile).Select(l => JsonUtility.FromJson<Data>(l).gameScore).ToArray();
        // The saved result of 998 lands in order between 1000 and 900, so the file stays sorted
        // highest first.
        Assert.Equal(new[] { 1000, 998, 900, 800, 700, 600, 500, 400, 300, 200 }, scores);
    }

    [Fact]
    public void A_hit_inside_the_safe_time_takes_no_heart()
    {
        StartGame();
        // Seventy waits of 0.02 s keep the player on the bat for about 1.4 s; only the first touch
        // costs a heart, taking three hearts to two.
        for (int i = 0; i < 70; i++)
        {
            Place(Bat(8).transform.position + new Vector3(-0.5f, -0.5f));
            Do("wait 0.02");
        }
        Assert.Equal(2, Player.currentHP);
        // Ten more waits bring the total to about 1.6 s, past the safe time, so the next touch
        // takes a second heart.
        for (int i = 0; i < 10; i++)
        {
            Place(Bat(8).transform.position + new Vector3(-0.5f, -0.5f));
            Do("wait 0.02");
        }
        Assert.Equal(1, Player.currentHP);
    }

    [Theory]
    [InlineData("attack box")]
    [InlineData("dart")]
    public void The_boss_attack_box_and_a_dart_take_a_heart(string source)
    {
        StartGame();
        // For the dart case the player stands far from the boss, so only the dart can take the
        // heart.
        Place(source == "dart" ? new Vector3(20, 3) : Boss.transform.position - new Vector3(1.2f, 0.5f));
        if (source == "dart")
        {
            ObjectPool.GetInstance().GetObjectFromPool("dart", Player.transform.position);
        }
        Do("wait 0.04");
        Assert.Equal(2, Player.currentHP);
        // A dart that hits the player must also leave the scene.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Dart>());
    }

    [Fact]
    public void Bottle_and_dart_cancel_out()
    {
        StartGame();
        Place(new Vector3(-5, 0.5f));
        BecomeJoker();
        Do("wait 2");
        ObjectPool.GetInstance().GetObjectFromPool("dart", new Vector3(-3.5f, 0.6f));
        Do("key K", "wait 0.2");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Bottle>());
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Dart>());
        Assert.Equal(3, Player.currentHP);
    }

    [Fact]
    public void Joker_time_runs_out_and_the_Joker_gains_no_rage()
    {
        StartGame();
        BecomeJoker();
        Assert.Equal(0, Player.rage);
        Player.ChangeRage(Player.attackRage);
        Assert.Equal(0, Player.rage);
        // A check at 9.8 s and another at 10.1 s bound the end of Joker time.
        Do("wait 9.8");
        Assert.True(Player.isJoker);
        Do("wait 0.3");
        Assert.False(Player.isJoker);
        Assert.Equal(Player.humanSpeed, Player.moveSpeed);
    }

    [Fact]
    public void Boss_patrols_rests_chases_attacks_and_stays_dead()
    {
        StartGame();
        bool rested = false;
        // This loop waits at most 300 × 0.02 = 6 s for the boss to rest.
        for (int i = 0; i < 300 && !rested; i++)
        {
            Do("wait 0.02");
            rested = Boss.currentState is IdleState_Boss;
        }
        Assert.True(rested);
        Do("wait 1.1");
        Assert.IsType<PatrolState_Boss>(Boss.currentState);
        Assert.InRange(Boss.transform.position.x, 62.5f, 69.5f);
        // At 7.5 units the boss chases, and at 3 units it attacks or uses its skill.
        Place(Boss.transform.position - new Vector3(7.5f, 0.5f));
        Do("wait 0.02");
        Assert.IsType<ChaseState_Boss>(Boss.currentState);
        Place(Boss.transform.position - new Vector3(3, 0.5f));
        Do("wait 0.02");
        Assert.True(Boss.currentState is AttackState_Boss || Boss.currentState is SkillState_Boss);
        Place(new Vector3(0, 0.5f));
        Do("wait 2.2");
        Assert.IsType<ChaseState_Boss>(Boss.currentState);
        WinNow();
        // A dead boss must ignore any later state change.
        Boss.TransitionToState(Boss.chaseState);
        Assert.IsType<DieState_Boss>(Boss.currentState);
    }

    [Fact]
    public void An_empty_pool_grows()
    {
        StartGame();
        for (int i = 0; i < 10; i++)
        {
            Do("key X");
        }
        // All ten presses must give bats, so the pool creates new ones once it runs empty.
        Assert.Equal(34, BatsOut);
    }
}
