/*
 * Boss arena trigger: each time the player enters, it switches the background music to the boss
 * track and shows the boss health bar.
 */
using UnityEngine;

public class BossMusic : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            //播放背景音乐
            SingletonBase<AudioMgr>.GetInstance().PlayBKMusic("門倉聡 (かどくら さとし) - お尋ね者との戦い");
            //展示血条
            MonoSingleton<GameManager>.GetInstance().gamePanel.ShowBatManHealthBar();
        }
    }
}
