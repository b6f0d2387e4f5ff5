/*
 * Boss dart state: it triggers the Dart animation on entry. Once the Dart clip has played through,
 * it waits a further 0.5 s before returning to chase, and EndState resets that wait.
 */
using UnityEngine;

public class DartState_Boss : BossStateBase
{
    private float exitDartTime = 0.5f;
    private float exitDartTimer = 0f;
    private AnimatorStateInfo stateinfo;

    public override void EnterState(Boss boss)
    {
        boss.anim.SetTrigger("Dart");
    }

    public override void OnUpdate(Boss boss)
    {
        stateinfo = boss.anim.GetCurrentAnimatorStateInfo(0);
        // The IsName check keeps the timer from starting while the animator is still in the
        // previous state.
        if (stateinfo.IsName("Dart") && stateinfo.normalizedTime >= 1f)
        {
            exitDartTimer += Time.deltaTime;
            if (exitDartTimer >= exitDartTime)
            {
                boss.TransitionToState(boss.chaseState);
            }
        }
    }

    public override void EndState(Boss boss)
    {
        exitDartTimer = 0f;
    }
}
