using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Opens panels from Resources/UI under one canvas that is kept across scene loads, so open panels
/// outlive a scene change until someone hides them.
/// </summary>
public class UIManager : SingletonBase<UIManager>
{
    public Dictionary<string, BasePanel> panelDic = new Dictionary<string, BasePanel>();
    private Dictionary<E_UI_Layer, Transform> layers = new Dictionary<E_UI_Layer, Transform>();

    public UIManager()
    {
        GameObject canvas = new GameObject("Canvas");
        GameObject.DontDestroyOnLoad(canvas);
        foreach (E_UI_Layer layer in System.Enum.GetValues(typeof(E_UI_Layer)))
        {
            layers[layer] = new GameObject(layer.ToString()).transform;
            layers[layer].SetParent(canvas.transform);
        }
    }

    /// <summary>
    /// An open panel is shown again; otherwise UI/panelName is made under the layer and kept by name.
    /// </summary>
    public void ShowPanel<T>(string panelName, E_UI_Layer layer = E_UI_Layer.Mid, UnityAction<T> callBack = null) where T : BasePanel
    {
        if (!panelDic.ContainsKey(panelName))
        {
            GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("UI/" + panelName), layers[layer]);
            panelDic.Add(panelName, obj.GetComponent<T>());
        }
        T panel = panelDic[panelName] as T;
        panel.ShowMe();
        if (callBack != null)
        {
            callBack(panel);
        }
    }

    public void HidePanel(string panelName)
    {
        if (panelDic.ContainsKey(panelName))
        {
            panelDic[panelName].HideMe();
            GameObject.Destroy(panelDic[panelName].gameObject);
            panelDic.Remove(panelName);
        }
    }

    public T GetPanel<T>(string panelName) where T : BasePanel
    {
        if (panelDic.ContainsKey(panelName))
        {
            return panelDic[panelName] as T;
        }
        return null;
    }
}
