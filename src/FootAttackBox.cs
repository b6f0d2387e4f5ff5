/*
 * Lets the player stomp enemies: a trigger on the feet hurts whatever owns an "EnemyHeadBox"
 * collider, bounces the player and awards attackRage.
 */
using UnityEngine;

public class FootAttackBox : MonoBehaviour
{
    private Rigidbody2D rb;
    public float killJumpForce;
    // Start is called before the first frame update
    private void Start()
    {
        rb = transform.GetComponentInParent<Rigidbody2D>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (MonoSingleton<GameManager>.GetInstance().player.isDie ||
            MonoSingleton<GameManager>.GetInstance().boss.isDie)
        {
            return;
        }
        // The check for downward velocity means only falling onto a head counts; the bounce sets
        // vertical speed to killJumpForce times the fixed step, e.g. 500 × 0.02 gives 10.
        if(collision.tag == "EnemyHeadBox" && rb.velocity.y < 0)
        {
            collision.GetComponentInParent<IBeHurt>().BeHurt();
            //弹起
            rb.velocity = new Vector2(rb.velocity.x, killJumpForce* Time.fixedDeltaTime);
            MonoSingleton<GameManager>.GetInstance().player.ChangeRage(MonoSingleton<GameManager>.GetInstance().player.attackRage);
        }
    }

}
