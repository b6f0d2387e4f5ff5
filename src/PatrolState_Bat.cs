/*
 * Bat patrol state: it picks a target on entry, moves straight toward it with Translate at
 * enemy.speed, and goes idle within 0.1 units.
 */
using UnityEngine;

public class PatrolState_Bat :EnemyStateBase
{
    public override void EnterState(Enemy enemy)
    {
        //获取目标点
        enemy.GetNextPos();
    }

    public override void OnUpdate(Enemy enemy)
    {
        //判断并移动

        Vector3 dir = (enemy.targetPos - enemy.transform.position).normalized;
        // A normalised direction gives constant speed. For example, a speed of 2 moves 2 units per
        // second.
        enemy.transform.Translate(dir * enemy.speed * Time.deltaTime);
        if (Vector3.Distance(enemy.transform.position, enemy.targetPos) <= 0.1f)
        {
            //转换状态为Idle状态
            enemy.TransitionToState(enemy.idleState);
        }
    }

    public override void EndState(Enemy enemy)
    {
    }
}
