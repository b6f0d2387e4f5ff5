/// <summary>
/// Enemy keeps one shared instance of each state, so per-visit timers must be reset in EndState.
/// </summary>
[System.Serializable]
//敌人状态基类
public abstract class EnemyStateBase
{
    public abstract void EnterState(Enemy enemy);
    public abstract void OnUpdate(Enemy enemy);
    public abstract void EndState(Enemy enemy);
}
