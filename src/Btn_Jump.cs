/*
 * Requests a jump on pointer press by setting the player's flag, only while the player reports it
 * can jump.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class Btn_Jump : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        if(GameManager.GetInstance().player.isCanJump)
        {
            GameManager.GetInstance().player.doJump = true;
        }
    }
}
