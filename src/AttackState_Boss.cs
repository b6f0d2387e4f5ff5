/*
 * Boss attack state: it fires the Attack trigger on entry. Each physics step it then checks the
 * animator's base layer, and once the Attack clip has played through, a 0.5 s timer runs before
 * the boss goes back to chase.
 */
using UnityEngine;

public class AttackState_Boss : BossStateBase
{
    private float exitAttackTime = 0.5f;
    private float exitAttackTimer = 0f;
    private AnimatorStateInfo stateinfo;


    public override void EnterState(Boss boss)
    {
        Debug.Log("进入攻击状态");
        boss.anim.SetTrigger("Attack");
    }

    public override void OnUpdate(Boss boss)
    {
        stateinfo = boss.anim.GetCurrentAnimatorStateInfo(0);
        // normalizedTime reaches 1 when the clip has completed once. The timer only counts from
        // then, and EndState clears it so the next attack waits again.
        if (stateinfo.IsName("Attack") && stateinfo.normalizedTime>= 1f)
        {
            exitAttackTimer += Time.deltaTime;
            if (exitAttackTimer >= exitAttackTime)
            {
                boss.TransitionToState(boss.chaseState);
            }
        }
    }

    public override void EndState(Boss boss)
    {
        exitAttackTimer = 0f;
    }
}
