/*
 * Runs the player character: input, ground checks, movement, jumping, hits, rage and the Joker
 * form. Update reads input, calls Check and advances the timers, while FixedUpdate applies
 * velocity and carries out the jump that Check requested. Damage from contact or from falling goes
 * through GetDamage or BackForFall into Hurt, which lowers HP, adds rage and may start Die. Full
 * rage from ChangeRage enables SwitchBodyToJoker, which swaps the sprite, speed and music until
 * jokerTime runs out.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
    //游戏属性

    [Header("游戏属性")]
    public int currentHP;

    private Rigidbody2D rb;
    private Collider2D coll;
    private Animator anim;

    //数值
    [Header("数值")]
    public float moveSpeed;
    public float humanSpeed;
    public float jokerSpeed;
    public float jumpForce;

    public int maxRage;//怒气槽
    public int rage;//当前怒气槽
    public int hurtRage; //受伤获得怒气
    public int attackRage;//击杀获得怒气
    public float addRageTime = 10;
    private float addRageTimer;

    public bool isDie;
    public bool isCanMove = true;


    private float move_h;
    //检测相关
    [Header("检测相关")]
    public float footRayOffSet;
    public float footRayDis;
    public LayerMask groundLayer;
    public Transform footTrans;

    public bool isCanJump;
    public bool doJump;

    public bool isCanGetDamage;
    public float damageColdTime;
    private float damageColdTimer;

    [HideInInspector]
    public Joystick joy;

    private Ray2D rightFootRay;
    private Ray2D leftFootRay;

    private Vector3 leftScale;
    private Vector3 rightScale;

    //攻击相关
    [Header("攻击相关")]

    public float attackForce;
    private Transform AttackTrans;

    /// <summary>
    /// hurtSafeTime is how long isSafe stays true after a hit; while it is true, GetDamage returns
    /// at once.
    /// </summary>
    public float hurtSafeTime;
    private float hurtSafeTimer;
    public bool isSafe;
    public bool isCanAttack;
    public float attackColdTime = 0.2f;
    private float attackColdTimer;

    //变身相关
    [Header("变身相关")]

    public Transform playerAnimTrans;
    public Transform JokerAnimTrans;
    public Transform JokerEffectTrans;
    public bool isJoker;
    public bool isCanChange; //能否变身
    public float jokerTime;
    private float jokerTimer;

    // Start is called before the first frame update
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        coll = GetComponent<Collider2D>();
        anim = transform.Find("PlayerSprite").GetComponent<Animator>();

        currentHP = MonoSingleton<MainManager>.GetInstance().originHP;
        rage = MonoSingleton<MainManager>.GetInstance().originRage;

        footTrans = transform.Find("foot");

        AttackTrans = transform.Find("AttackPos");
        isCanGetDamage = true;

        // leftScale is the scale set in the editor and rightScale is its mirror on x; Check
        // switches between them by horizontal velocity.
        leftScale = transform.localScale;
        rightScale = leftScale;
        rightScale.x = -leftScale.x;

        playerAnimTrans = transform.Find("PlayerSprite");
        JokerAnimTrans = transform.Find("JokerSprite");
        JokerEffectTrans = transform.Find("JokerEffectSprite");
        JokerEffectTrans.gameObject.SetActive(false);
        JokerAnimTrans.gameObject.SetActive(false);

    }


    // Update is called once per frame
    private void Update()
    {
        if (isDie)
        {
            return;
        }
        if(joy != null)
        {
            move_h = joy.Horizontal;
        }



        // Check runs in Update so the jump key, read with GetKeyDown, is seen on the frame it is
        // pressed; FixedUpdate acts on the doJump flag it leaves.
        Check();

        if (!isCanGetDamage)
        {
            damageColdTimer += Time.deltaTime;
            if(damageColdTimer >= damageColdTime)
            {
                damageColdTimer = 0;
                isCanGetDamage = true;
            }
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            Attack();
        }

        if (Input.GetKeyDown(KeyCode.J))
        {
            SwitchBodyToJoker();
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            SwitchBodyToHuman();
        }

        if (isSafe)
        {
            hurtSafeTimer += Time.deltaTime;
            if (hurtSafeTimer >= hurtSafeTime)
            {
                isSafe = false;
                hurtSafeTimer = 0;
            }
        }
        
        if (isJoker)
        {
            jokerTimer += Time.deltaTime;
            if (jokerTimer >= jokerTime)
            {
                SwitchBodyToHuman();
                jokerTimer = 0;
            }
        }
        if (!isCanAttack)
        {
            attackColdTimer += Time.deltaTime;
            if (attackColdTimer >= attackColdTime)
            {
                attackColdTimer = 0;
                isCanAttack = true;
            }
        }

        // Passive rage is +1 every addRageTime seconds, so the default of 10 s gives 6 per minute.
        // ChangeRage ignores it in Joker form.
        addRageTimer += Time.deltaTime;
        if(addRageTimer >= addRageTime)
        {
            addRageTimer = 0;
            ChangeRage(1);
        }
    }

    private void FixedUpdate()
    {
        if (isDie)
        {
            return;
        }
        //移动
        if (isCanMove == true)
        {
            // Speed is scaled by the fixed step, e.g. moveSpeed 300, full stick 1 and a 0.02 s
            // step give 6 units per second; vertical speed is kept. This is skipped while
            // isCanMove is false, which lets knockback play out.
            rb.velocity = new Vector2(moveSpeed * move_h*Time.fixedDeltaTime, rb.velocity.y);
        }


        if (Mathf.Abs(rb.velocity.x )>= 0.1f)
        {
            anim.SetBool("Run", true);
        }
        else
        {
            anim.SetBool("Run", false);
        }



        // The jump is applied here in the physics step, and doJump carries the request over from
        // Update.
        if (doJump == true)
        {
            Jump();
            
        }
    }
    //检测
    public void Check()
    {
        // Two downward rays, each footRayOffSet to one side of footTrans and footRayDis long, are
        // masked to groundLayer; a hit from either counts as grounded, so one foot on a ledge
        // still allows a jump.
        rightFootRay.origin = footTrans.position + new Vector3(footRayOffSet, 0, 0);
        rightFootRay.direction = Vector3.down;

        leftFootRay.origin = footTrans.position - new Vector3(footRayOffSet, 0, 0);
        leftFootRay.direction = Vector3.down;

        //绘制射线
        RaycastHit2D rightHit = Physics2D.Raycast(rightFootRay.origin, rightFootRay.direction,
            footRayDis, groundLayer);
        Debug.DrawLine(rightFootRay.origin, rightFootRay.origin + rightFootRay.direction * footRayDis,
            Color.red);


        RaycastHit2D leftHit = Physics2D.Raycast(leftFootRay.origin, leftFootRay.direction,
            footRayDis, groundLayer);
        Debug.DrawLine(leftFootRay.origin, leftFootRay.origin + leftFootRay.direction * footRayDis,
            Color.red);


        if (rightHit || leftHit)
        {
            isCanJump = true;
        }
        else
        {
            isCanJump = false;
        }

        if (Input.GetKeyDown(KeyCode.W) && isCanJump == true)
        {
            doJump = true;
        }



        //动画相关
        anim.SetBool("OnGround", isCanJump);
        if (rb.velocity.x >= 0.1f)
        {
            transform.localScale = leftScale;
        }
        else if (rb.velocity.x <= -0.1f)
        {
            transform.localScale = rightScale;
        }


        // Falling below y = -6 costs a heart and moves the player back to the checkpoint.
        if (transform.position.y <= -6)
        {
            BackForFall();
        }

    }
    public void Jump()
    {
        SingletonBase<AudioMgr>.GetInstance().PlaySound("跳跃3");

        anim.SetTrigger("Jump");
        // Like movement, jumpForce is multiplied by the fixed step, e.g. 600 × 0.02 gives an
        // upward speed of 12.
        rb.velocity = new Vector2(rb.velocity.x, jumpForce*Time.fixedDeltaTime);
        doJump = false;
    }



    /////碰撞

    private void OnTriggerEnter2D(Collider2D collision)
    {

    }


    public void GetDamage(Vector3 enemyPos)
    {
        // isSafe blocks repeated hits during one contact, since OnTriggerStay2D calls this on
        // every physics step of an overlap.
        if (isSafe || isDie)
        {
            return;
        }      
        isCanMove = false;
        isSafe = true;
        Hurt();
        if (isDie)
        {
            return;
        }

        Vector3 force;
        force = Vector3.zero;
        // Rotating up by +65° about z gives about (-0.91, 0.42), up and to the left, so an enemy
        // on the right pushes the player left; -65° mirrors this.
        if (enemyPos.x > transform.position.x)
        {
            //方向为左方向旋转65度
            force = Quaternion.AngleAxis(65, Vector3.forward) * Vector3.up;
        }
        else
        {
            force = Quaternion.AngleAxis(-65, Vector3.forward) * Vector3.up;
        }
        rb.velocity = Vector3.zero;

        rb.AddForce(force * 300);
        // Input control returns 0.3 s later, and until then FixedUpdate leaves the knockback
        // velocity alone.
        StartCoroutine(DelayControl(0.3f));


        isCanGetDamage = false;
    }

    public IEnumerator DelayControl(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        isCanMove = true;


    }

    public void Hurt()
    {
        anim.SetTrigger("GetDamage");
        // Each call costs exactly one heart whatever the source, and it also adds hurtRage, which
        // ChangeRage ignores in Joker form.
        currentHP--;
        ChangeRage(hurtRage);
        MonoSingleton<GameManager>.GetInstance().gamePanel.UpdateHeartUI();
        if (currentHP <= 0)
        {
            StartCoroutine(Die());
        }
    }
    public IEnumerator Die()
    {
        anim.SetTrigger("Die");
        // isDie makes Update and FixedUpdate return early; GameOver waits one second so the death
        // animation can play.
        isDie = true;
        rb.velocity = Vector3.zero;
        yield return new WaitForSeconds(1.0f);
        MonoSingleton<GameManager>.GetInstance().GameOver();
    }


    public void ChangeRage(int value)
    {
        // In Joker form every rage change, from kills, hits or the timer, is dropped.
        if (isJoker)
        {
            return;
        }
        rage += value;
        MonoSingleton<GameManager>.GetInstance().gamePanel.UpdatePlayerRage();
        // Rage is clamped only at the top; every call that reaches maxRage enables the change and
        // shows the joker button again.
        if (rage >= maxRage)
        {
            rage = maxRage;
            isCanChange = true;
            JoyStickPanel joy = SingletonBase<UIManager>.GetInstance().GetPanel<JoyStickPanel>("JoyStickPanel");
            joy.ShowJokerButton();
        }
    }

    //攻击
    public void Attack()
    {

        if (isJoker && isCanAttack)
        {
            // The x of the throw direction is localScale.x, so it follows facing; e.g. scale x 1
            // gives (1, 0.2) times attackForce.
            Vector3 force = new Vector3(transform.localScale.x, 0.2f, 0);
            MonoSingleton<ObjectPool>.GetInstance().GetObjectFromPool("bottle", AttackTrans.position).
                GetComponent<Bottle>().Init(force, attackForce);
            SingletonBase<AudioMgr>.GetInstance().PlaySound("焯！");

            anim.SetTrigger("Attack");
            isCanAttack = false;
        }
    }

    //变身相关

    public void SwitchBodyToJoker()
    {
        // Switching needs full rage, which ChangeRage signals through isCanChange, and rage is
        // reset to 0 directly here.
        if (!isJoker && isCanChange)
        {
            Debug.Log("变身");
            rage = 0;
            MonoSingleton<GameManager>.GetInstance().gamePanel.UpdatePlayerRage();
            playerAnimTrans.gameObject.SetActive(false);
            JokerAnimTrans.gameObject.SetActive(true);
            // anim is repointed so later SetBool and SetTrigger calls drive the Animator of the
            // visible sprite.
            anim = JokerAnimTrans.GetComponent<Animator>();
            JokerEffectTrans.gameObject.SetActive(true);

            SingletonBase<AudioMgr>.GetInstance().PlayBKMusic("爱不得忘不舍-8bit");

            moveSpeed = jokerSpeed;
            isJoker = true;

            // Attack runs after isJoker is set, so entering the form throws one bottle at once if
            // the attack cooldown allows.
            Attack();

            isCanChange = false;
        }

    }
    public void SwitchBodyToHuman()
    {
        if (isJoker)
        {
            JokerAnimTrans.gameObject.SetActive(false);
            playerAnimTrans.gameObject.SetActive(true);
            anim = playerAnimTrans.GetComponent<Animator>();

            JokerEffectTrans.gameObject.SetActive(false);

            SingletonBase<AudioMgr>.GetInstance().PlayBKMusic("FC《魂斗罗》Base");
            moveSpeed = humanSpeed;
            isJoker = false;
            SingletonBase<UIManager>.GetInstance().GetPanel<JoyStickPanel>("JoyStickPanel").HideAttackButton();


        }

    }


    private void OnTriggerStay2D(Collider2D collision)
    {
        if (isDie ||
            MonoSingleton<GameManager>.GetInstance().boss.isDie)
        {
            return;
        }
        if (collision.tag == "Enemy" || collision.tag == "Boss" || collision.tag == "Saw")
        {
            GetDamage(collision.transform.position);
        }
    }

    //回到保存的位置
    public void BackForFall()
    {
        // Hurt runs before the teleport, so a fall on the last heart still moves the player to
        // savePos while Die plays.
        Hurt();
        transform.position = MonoSingleton<GameManager>.GetInstance().savePos;
        anim.SetTrigger("GetDamage");
    }
}
