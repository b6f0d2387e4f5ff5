/*
 * Boss idle state: it holds the Idle animator flag while counting toward boss.idleTime, then
 * resumes patrol.
 */
using UnityEngine;

public class IdleState_Boss : BossStateBase
{
    private float idleTimer;

    public override void EnterState(Boss boss)
    {
        Debug.Log("进入Idle状态");
        boss.anim.SetBool("Idle", true);
    }

    public override void OnUpdate(Boss boss)
    {
        idleTimer += Time.deltaTime;
        if(idleTimer >= boss.idleTime)
        {
            boss.TransitionToState(boss.patrolState);
        }
        // This runs after the patrol check, so if both fire in one step, chase wins as the later
        // transition.
        boss.SearchPlayer();
    }

    public override void EndState(Boss boss)
    {
        boss.anim.SetBool("Idle", false);
        idleTimer = 0f;
    }
}
