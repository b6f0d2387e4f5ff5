/*
 * Trigger hitbox that damages the Player-tagged collider entering it, passing its own position to
 * GetDamage.
 */
using UnityEngine;

public class BossAttackBox : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            MonoSingleton<GameManager>.GetInstance().player.GetDamage(this.transform.position);
        }
    }
}
