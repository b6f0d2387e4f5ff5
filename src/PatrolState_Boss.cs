/*
 * Boss patrol state: with the Run flag on, it heads for a random x point around the spawn position
 * and goes idle within 0.1 units.
 */
using UnityEngine;

public class PatrolState_Boss : BossStateBase
{
    public override void EnterState(Boss boss)
    {
        boss.anim.SetBool("Run", true);
        boss.GetNextPos();
        Debug.Log("巡逻状态");
    }

    public override void OnUpdate(Boss boss)
    {
        boss.MoveToTarget();
        Debug.Log(Vector3.Distance(boss.transform.position, boss.targetPos));
        //到达目的地，进入Idle状态
        if(Vector3.Distance(boss.transform.position,boss.targetPos) <= 0.1f)
        {
            Debug.Log("距离小于0.1");
            boss.TransitionToState(boss.idleState);

        }
        // SearchPlayer runs after the idle check, so a detected player overrides the switch to
        // idle in the same step.
        boss.SearchPlayer();
    }

    public override void EndState(Boss boss)
    {
        boss.anim.SetBool("Run", false);
    }
}
