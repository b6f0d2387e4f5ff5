/*
 * Triggers the player's attack on pointer press, not on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class Btn_Attack : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        GameManager.GetInstance().player.Attack();
    }
}
