using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Collects the child controls by object name in Awake, so subclasses find them with GetControl.
/// </summary>
public class BasePanel : MonoBehaviour
{
    private Dictionary<string, List<Behaviour>> controlDic = new Dictionary<string, List<Behaviour>>();

    protected virtual void Awake()
    {
        FindChildrenControl<Button>();
        FindChildrenControl<Text>();
        FindChildrenControl<Image>();
        FindChildrenControl<Slider>();
        FindChildrenControl<InputField>();
    }

    protected T GetControl<T>(string controlName) where T : Behaviour
    {
        if (controlDic.ContainsKey(controlName))
        {
            foreach (Behaviour control in controlDic[controlName])
            {
                if (control is T)
                {
                    return control as T;
                }
            }
        }
        return null;
    }

    public virtual void ShowMe()
    {
    }

    public virtual void HideMe()
    {
    }

    private void FindChildrenControl<T>() where T : Behaviour
    {
        foreach (T control in GetComponentsInChildren<T>())
        {
            string objName = control.gameObject.name;
            if (!controlDic.ContainsKey(objName))
            {
                controlDic.Add(objName, new List<Behaviour>());
            }
            controlDic[objName].Add(control);
        }
    }
}
