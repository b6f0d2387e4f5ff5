/*
 * Boss chase state: each physics step it aims at the player's x at the boss's own height and moves
 * there. It then picks the next action by distance: a dart between 5 and 8 units when off
 * cooldown, or a melee or skill within 5.
 */
using UnityEngine;

public class ChaseState_Boss : BossStateBase
{
    private Player player;
    private float attackDis = 5;
    private float dartDis = 8;
    public override void EnterState(Boss boss)
    {
        Debug.Log("进入追击状态");
        boss.anim.SetBool("Run", true);
        player = MonoSingleton<GameManager>.GetInstance().player;
        // Sets boss.speed to 350 on entry; EndState does not restore the earlier value.
        boss.speed = 350;
    }

    public override void OnUpdate(Boss boss)
    {
        // The target keeps the boss's y and z, so the distances below are purely horizontal.
        boss.targetPos = new Vector3(player.transform.position.x, boss.transform.position.y, boss.transform.position.z);
        boss.MoveToTarget();

        // The dart range excludes the melee range, so at most one transition happens per step.
        if (boss.isCanDart && Vector3.Distance(boss.targetPos, boss.transform.position) <= dartDis && Vector3.Distance(boss.targetPos, boss.transform.position) > attackDis)
        {
            boss.TransitionToState(boss.dartState);
        }

        if (Vector3.Distance(boss.targetPos, boss.transform.position) <= attackDis)
        {
            if (boss.isCanSkill)
            {
                // Random.Range(0, 100) returns 0–99, so 81–99 picks the skill: about a 19% chance
                // when it is ready.
                if (Random.Range(0, 100) > 80)
                {
                    boss.TransitionToState(boss.skillState);
                }
                else
                {
                    boss.TransitionToState(boss.attackState);
                }
            }
            else
            {
                boss.TransitionToState(boss.attackState);
            }
        }
    }

    public override void EndState(Boss boss)
    {
        boss.anim.SetBool("Run", false);
    }
}
