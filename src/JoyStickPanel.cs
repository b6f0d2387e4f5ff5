/*
 * Sets up the touch controls by handing the on-screen joystick to the player, with both the attack
 * and joker buttons starting hidden. Pressing the joker button switches the player's body, hides
 * itself and reveals the attack button. Other code calls the Show and Hide methods to toggle the
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;
public class JoyStickPanel : BasePanel
{
    public GameObject attackButton,jokerButton;

    void Start()
    {
        Debug.Log("打开摇杆面板");
        // This needs GameManager's player to exist already, since Start writes into it.
        GameManager.GetInstance().player.joy = transform.Find("Variable Joystick").GetComponent<VariableJoystick>();
        attackButton = transform.Find("btn_Attack").gameObject;
        HideAttackButton();
        jokerButton = transform.Find("Btn_Joker").gameObject;
        jokerButton.SetActive(false);

        GetControl<Button>("Btn_Joker").onClick.AddListener(()=>{
            GameManager.GetInstance().player.SwitchBodyToJoker();
            HideJokerButton();
            ShowAttackButton();
        });
    }

    public override void ShowMe()
    {
        base.ShowMe();
        Debug.Log("打开摇杆面板2");
    }

    public void ShowAttackButton()
    {
        attackButton.SetActive(true);
    }
    public void HideAttackButton()
    {
        attackButton.SetActive(false);
    }
    public void ShowJokerButton()
    {
        jokerButton.SetActive(true);
    }
    public void HideJokerButton()
    {
        jokerButton.SetActive(false);
    }
    void Update()
    {

    }
}
