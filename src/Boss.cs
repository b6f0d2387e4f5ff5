/*
 * Runs the boss through a state machine of BossStateBase objects. FixedUpdate forwards each
 * physics step to the current state, and the states call back here to move, dash, spawn bats,
 * throw darts or switch state through TransitionToState. Update only ticks the skill and dart
 * cooldowns that the chase state reads. Hits arrive through BeHurt and lower HP, and at zero HP
 * the die state sets isDie, which stops further transitions and physics updates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss : MonoBehaviour, IBeHurt
{
    [Header("数值")]
    public int maxHp;
    public int currentHP;


    [Header("技能相关")]
    public bool isCanSkill = true;
    /// <summary>
    /// Counts up while isCanSkill is false. At skillColdTime, 10 s, the skill is enabled again and
    /// the counter is cleared.
    /// </summary>
    private float skillColdTimer;
    private float skillColdTime =10;

    [Header("生成小怪")]
    public int spawnBatNum = 6;
    public float spawnBatMaxY = 2.5f;
    public float spawnBatMaxX = 3;
    public float spawnBatMinX = -3;
    public float spawnBatMinY;
    public float spawnBatTime = 0.1f;

    [Header("飞镖相关")]
    public float dartForce;
    /// <summary>
    /// Child named DartPos, found in Start; darts spawn at its position.
    /// </summary>
    private Transform dartTrans;
    public float dartColdTime;
    [HideInInspector]
    public float dartColdTimer;
    public bool isCanDart = false;

    [Header("组件赋值")]
    public Animator anim;
    private SpriteRenderer sr;
    private Rigidbody2D rb;

    [Header("运动相关")]
    public float speed;
    public float dashSpeed;
    /// <summary>
    /// currentState starts as its own PatrolState_Boss instance, separate from patrolState, so the
    /// first transition in Start ends that placeholder.
    /// </summary>
    public BossStateBase currentState = new PatrolState_Boss();
    public PatrolState_Boss patrolState = new PatrolState_Boss();
    public ChaseState_Boss chaseState = new ChaseState_Boss();
    public IdleState_Boss idleState = new IdleState_Boss();
    public AttackState_Boss attackState = new AttackState_Boss();
    public SkillState_Boss skillState = new SkillState_Boss();
    public DartState_Boss dartState = new DartState_Boss();
    public DieState_Boss dieState = new DieState_Boss();
    public float idleTime = 1f;

    [Header("最大和最小移动距离")]
    public float patrolMaxDis;
    public float patrolMinDis;
    /// <summary>
    /// Point the boss moves or dashes toward. GetNextPos sets it in patrol, and the chase state
    /// sets it each step.
    /// </summary>
    public Vector3 targetPos;
    /// <summary>
    /// Position captured in Start. Patrol targets are offsets along x from here, not from the
    /// current position.
    /// </summary>
    public Vector3 originPos;

    public bool isDie = false;
    private float idleTimer = 0;
    /// <summary>
    /// Detection range used by SearchPlayer; the chase state keeps its own separate attack range.
    /// </summary>
    public float attackDis;

    protected virtual void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        originPos = transform.position;
        // Max HP comes from MainManager, replacing any Inspector value.
        maxHp = MonoSingleton<MainManager>.GetInstance().bossMaxHP;
        currentHP = maxHp;
        anim = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        dartTrans = transform.Find("DartPos");

        TransitionToState(patrolState);
    }
    /// <summary>
    /// 切换状态
    /// </summary>
    /// <param name="state"></param>
    public void TransitionToState(BossStateBase state)
    {
        // Once dead, every state change is ignored, so the die state is final.
        if (isDie)
            return;
        // The old state's EndState clears its timers and animator flags before the new state's
        // EnterState sets its own.
        currentState.EndState(this);
        currentState = state;
        currentState.EnterState(this);

    }
    protected void Update()
    {
        // Cooldowns tick per frame, apart from the physics-step states. For example, after DoSkill
        // the skill is ready again 10 s later.
        if(!isCanSkill)
        {
            skillColdTimer += Time.deltaTime;
            if(skillColdTimer >= skillColdTime)
            {
                isCanSkill = true;
                skillColdTimer = 0;
            }
        }

        if(!isCanDart)
        {
            dartColdTimer += Time.deltaTime;
            if(dartColdTimer >= dartColdTime)
            {
                isCanDart = true;
                dartColdTimer = 0;
            }
        }
    }
    /// <summary>
    /// IdleState的条件进入其他状态的条件
    /// </summary>
    public void SearchPlayer()
    {
        // Called every step by the idle and patrol states; a player within attackDis switches the
        // boss to chase.
        if (Vector3.Distance(MonoSingleton<GameManager>.GetInstance().player.transform.position, transform.position) <= attackDis)
        {
            TransitionToState(chaseState);
        }
    }
    private void FixedUpdate()
    {
        if (isDie)
            return;
        // States run inside the physics loop, so any Time.deltaTime they read equals the fixed
        // timestep.
        currentState.OnUpdate(this);
    }
    /// <summary>
    /// 获取巡逻状态的下一个目标点
    /// </summary>
    public void GetNextPos()
    {
        // Random.Range with floats is inclusive. For example, a min of -3 and a max of 3 puts the
        // target anywhere within 3 units of originPos on x.
        float dis = Random.Range(patrolMinDis, patrolMaxDis);
        targetPos = new Vector3(originPos.x + dis, originPos.y,  originPos.z);
    }
    /// <summary>
    /// 朝着指定位置移动
    /// </summary>
    public void MoveToTarget()
    {
        Vector3 dir = (targetPos - transform.position).normalized;
        // Only horizontal velocity is set, so vertical velocity and gravity are kept. speed is
        // scaled by fixedDeltaTime: 350 × 0.02 gives 7 units/s at the default 50 Hz step.
        rb.velocity = new Vector2(dir.x * speed * Time.fixedDeltaTime, rb.velocity.y);
        // Facing is set through the sign of localScale.x, which Dart and DashEffect both read.
        if (targetPos.x > transform.position.x)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }
    public void Dash()
    {
        if (isDie)
            return;
        Vector3 dir = (targetPos - transform.position).normalized;
        Debug.Log("指定Dash");
        // Adds a force toward targetPos in the default Force mode, then starts the afterimages.
        rb.AddForce(dir * dashSpeed);
        if (targetPos.x > transform.position.x)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }

        // Ten afterimages, 0.05 s apart, span about half a second.
        StartCoroutine(DashEffect(10));
    }

    public IEnumerator DashEffect(int num)
    {
        while(num > 0)
        {
            if (isDie)
                yield break;
            GameObject past = MonoSingleton<ObjectPool>.GetInstance().GetObjectFromPool("batManDash", this.transform.position);
            // The afterimage is flipped when the boss faces left, that is, when its x scale is
            // negative.
            past.GetComponent<BatManDash>().Init(transform.localScale.x < 0);
            num--;
            yield return new WaitForSeconds(0.05f);
        }
    }

    public void DoSkill()
    {
        if(isDie)
            return;
        StartCoroutine(SpawnBat(spawnBatNum));
        // The cooldown starts at once, while the coroutine keeps spawning bats on its own.
        isCanSkill = false;
    }

    public IEnumerator SpawnBat(int spawnNum)
    {
        Vector3 spawnPos = new Vector3();
        while(spawnNum > 0)
        {
            // spawnPos is reused and its z stays 0, so bats keep the boss's z.
            spawnPos.x = Random.Range(spawnBatMinX, spawnBatMaxX);
            spawnPos.y = Random.Range(spawnBatMinY, spawnBatMaxY);
            MonoSingleton<ObjectPool>.GetInstance().GetObjectFromPool("bat", this.transform.position + spawnPos);
            spawnNum--;
            yield return new WaitForSeconds(spawnBatTime);
        }
    }

    public void Dart()
    {
        if (isDie)
            return;
        // x is ±1 from the facing, with a slight 0.2 upward tilt, and is passed to Dart.Init with
        // dartForce.
        Vector3 dir = new Vector3(transform.localScale.x, 0.2f, 0);
        MonoSingleton<ObjectPool>.GetInstance().GetObjectFromPool("dart", dartTrans.position).GetComponent<Dart>().
            Init(dir, dartForce);
        isCanDart = false;
    }
    

    public void GetDamage()
    {
        // Each hit removes exactly one HP, whatever its source.
        currentHP--;
        //更新血量条
        MonoSingleton<GameManager>.GetInstance().gamePanel.UpdateBossHealthBar();
        MonoSingleton<ObjectPool>.GetInstance().GetObjectFromPool("explosion", transform.position);
        // Later hits still lower HP and spawn explosions, but TransitionToState returns at once
        // because isDie is already set.
        if (currentHP <= 0)
        {
            TransitionToState(dieState);
        }
    }
    /// <summary>
    /// 死亡播放动画，等待1s，播放胜利音效，弹出panel，返回大厅
    /// </summary>
    public void DoDead()
    {
        StartCoroutine(Dead());
    }
    public IEnumerator Dead()
    {
        // StartCoroutine runs up to the first yield straight away, so isDie is set before DoDead
        // returns.
        anim.SetTrigger("Die");
        isDie = true;
        // GameWin fires one second after the Die trigger.
        yield return new WaitForSeconds(1f);
        MonoSingleton<GameManager>.GetInstance().GameWin();
    }

    public void BeHurt()
    {
        // IBeHurt entry point, used by thrown bottles.
        GetDamage();
    }
}
