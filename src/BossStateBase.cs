/*
 * Contract for boss states: Boss calls EndState, then EnterState on a switch, and OnUpdate once
 * per physics step.
 */
using UnityEngine;

[System.Serializable]
//敌人状态基类
public abstract class BossStateBase
{
    //进入该状态传参为该敌人
    public abstract void EnterState(Boss boss);
    //每帧更新该状态
    public abstract void OnUpdate(Boss boss);
    //结束该状态
    public abstract void EndState(Boss boss);
}
