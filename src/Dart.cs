/*
 * Boss dart: after the base ThrowItem trigger handling, touching the Player-tagged collider
 * damages the player from the dart's position and returns it to the "dart" pool.
 */
using UnityEngine;
//受伤  回弹消失，对玩家造成伤害
public class Dart : ThrowItem
{
    public override void ReturnSelf()
    {
        MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("dart", this.gameObject);
    }

    public override void OnTriggerEnter2D(Collider2D collision)
    {
        base.OnTriggerEnter2D(collision);
        if(collision.tag == "Player")
        {
            collision.GetComponent<Player>().GetDamage(this.transform.position);
            ReturnSelf();
        }
    }
}
