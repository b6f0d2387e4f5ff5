using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : BasePanel
{
    void Start()
    {
        // The sliders start at the current volumes and change them as they move.
        GetControl<Slider>("sld_Music").value = AudioMgr.GetInstance().bkValue;
        GetControl<Slider>("sld_Sound").value = AudioMgr.GetInstance().soundValue;
        GetControl<Slider>("sld_Music").onValueChanged.AddListener(AudioMgr.GetInstance().ChangeBKValue);
        GetControl<Slider>("sld_Sound").onValueChanged.AddListener(AudioMgr.GetInstance().ChangeSoundValue);

        GetControl<Button>("btn_Close").onClick.AddListener(()=>{
            UIManager.GetInstance().HidePanel("SettingPanel");
        });
    }
}
