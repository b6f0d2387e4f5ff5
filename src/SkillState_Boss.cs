/*
 * Boss skill state: it fires the Skill trigger on entry. After the Skill clip reaches its end, it
 * waits one more second before returning to chase.
 */
using UnityEngine;

public class SkillState_Boss : BossStateBase
{
    private float exitSkillTime = 1;
    private float exitSkillTimer = 0f;
    private AnimatorStateInfo stateinfo;

    public override void EnterState(Boss boss)
    {
        boss.anim.SetTrigger("Skill");
    }

    public override void OnUpdate(Boss boss)
    {
        stateinfo = boss.anim.GetCurrentAnimatorStateInfo(0);
        // normalizedTime reaches 1 once the clip completes. The one-second wait then takes about
        // 50 physics steps of 0.02 s.
        if (stateinfo.IsName("Skill") && stateinfo.normalizedTime >= 1f)
        {
            exitSkillTimer += Time.deltaTime;
            if (exitSkillTimer >= exitSkillTime)
            {
                Debug.Log(1111111);
                boss.TransitionToState(boss.chaseState);
            }
        }
    }

    public override void EndState(Boss boss)
    {
        exitSkillTimer = 0f;
    }
}
