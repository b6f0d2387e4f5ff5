/*
 * Terminal boss state: entering starts the death coroutine, and since isDie then blocks
 * transitions, EndState is never reached.
 */
using UnityEngine;

public class DieState_Boss : BossStateBase
{
    public override void EnterState(Boss boss)
    {
        Debug.Log("进入死亡状态");
        boss.DoDead();
    }

    public override void OnUpdate(Boss boss)
    {
        
    }

    public override void EndState(Boss boss)
    {
    }
}
