/*
 * Thrown bottle: after the shared ThrowItem trigger handling, it hurts Enemy- or Boss-tagged
 * colliders through the IBeHurt found on them or a parent. Its ReturnSelf sends it back to the
 * "bottle" pool.
 */
using UnityEngine;

public class Bottle : ThrowItem
{
    public override void OnTriggerEnter2D(Collider2D collision)
    {
        base.OnTriggerEnter2D(collision);
        // Hits are ignored once the player or the boss has died.
        if (MonoSingleton<GameManager>.GetInstance().player.isDie || MonoSingleton<GameManager>.GetInstance().boss.isDie)
        {
            return;
        }
        if (collision.tag == "Enemy" || collision.tag == "Boss")
        {
            collision.GetComponentInParent<IBeHurt>().BeHurt();
        }
    }
    public override void ReturnSelf()
    {
        MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("bottle", this.gameObject);
    }
}
