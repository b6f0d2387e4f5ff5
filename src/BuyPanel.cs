/*
 * Handles a one-time purchase, where the like button copies the buy HP and rage values into the
 * starting values and marks them as bought. Once bought, pressing it again only reveals a notice
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPanel : BasePanel
{
    private Animator anim;
    void Start()
    {
        anim = GetComponent<Animator>();
        GetControl<Button>("btn_DianZan").onClick.AddListener(()=>{
            if(MainManager.GetInstance().isBuyed)
            {
                GetControl<Text>("txt_提示").enabled = true;
            }
            else
            {
                AddMoney();
                // The animator bool is set only on the first successful purchase.
                anim.SetBool("isClick",true);
            }
        });

        GetControl<Button>("btn_Close").onClick.AddListener(()=>{
            UIManager.GetInstance().HidePanel("BuyPanel");
        });
    }

    public void AddMoney()
    {
        // The guard keeps the copy to a single time, so a second call leaves the starting values
        // untouched.
        if(!MainManager.GetInstance().isBuyed)
        {
            MainManager.GetInstance().originHP = MainManager.GetInstance().buyHP;
            MainManager.GetInstance().originRage = MainManager.GetInstance().BuyRage;
            MainManager.GetInstance().isBuyed = true;
        }
    }
    public override void HideMe()
    {
        base.HideMe();
    }
}
