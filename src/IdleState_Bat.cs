/*
 * Bat idle state: it adds up time each update and returns the enemy to patrol after 0.5 s.
 * EndState clears the timer for the next visit.
 */
using UnityEngine;

public class IdleState_Bat : EnemyStateBase
{
    private float idleTimer;
    private float idleTime = 0.5F;
    public override void EnterState(Enemy enemy)
    {
    }

    public override void OnUpdate(Enemy enemy)
    {
        //计算计时器
        idleTimer += Time.deltaTime;
        if (idleTimer >= idleTime)
        {
            enemy.TransitionToState(enemy.patrolState);
        }

    }

    public override void EndState(Enemy enemy)
    {
        idleTimer = 0;
    }
}
