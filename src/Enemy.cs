/*
 * Runs a pooled patrolling enemy through a small state machine and removes it when hurt. OnSpawn
 * calls Init, which records the spawn point as originPos and enters patrolState, and Update then
 * hands each frame to the current state. BeHurt spawns an explosion and returns the object to the
 * "bat" pool, and OnUnSpawn adds 100 to the shared score.
 */
using UnityEngine;

public class Enemy : MonoBehaviour, IReusable,IBeHurt
{
    //数值
    //运动相关
    [Header("数值")]
    [Header("运动相关")]
    public float speed;
    [Header("最大和最小移动距离")]
    public float patrolMaxDis;
    public float patrolMinDis;

    public Vector3 targetPos;
    public Vector3 originPos;

    private SpriteRenderer sr;
    private void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }
    private void Init()
    {
        originPos = transform.position;
        TransitionToState(patrolState);
    }


    // Start is called before the first frame update
    protected virtual void Start()
    {

    }

    //stateMachine
    public EnemyStateBase currentState = new PatrolState_Bat();
    public PatrolState_Bat patrolState = new PatrolState_Bat();
    public IdleState_Bat idleState = new IdleState_Bat();

    /// <summary>
    /// TransitionToState always calls EndState on the old state first, which is why currentState
    /// starts with its own instance instead of null.
    /// </summary>
    public void TransitionToState(EnemyStateBase state)
    {
        currentState.EndState(this);
        currentState = state;
        currentState.EnterState(this);

    }

    protected void Update()
    {
        currentState.OnUpdate(this);
    }


    //动作

    public void GetNextPos()
    {
        // Targets are offsets from originPos, not from the current position; e.g. origin x 0 and a
        // roll of -2 give target x -2, and an enemy standing at x 1 gets flipX true to face left.
        float distance = Random.Range(patrolMinDis, patrolMaxDis);
        targetPos = new Vector3(originPos.x + distance, originPos.y, originPos.z);
        if (targetPos.x > transform.position.x)
        {
            sr.flipX = false;
        }
        else
        {
            sr.flipX = true;
        }
        
    }




    public void GetDamage()
    {
        //死亡
        MonoSingleton<ObjectPool>.GetInstance().GetObjectFromPool("explosion", transform.position);
        MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("bat", gameObject);

    }
 
    public void OnSpawn()
    {
        Init();
    }

    public void OnUnSpawn()
    {
        MonoSingleton<GameManager>.GetInstance().score += 100;
    }

    public void BeHurt()
    {
        GetDamage();
    }
}
