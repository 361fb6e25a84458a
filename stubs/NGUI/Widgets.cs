// Stand-in for NGUI's widgets and events: UIWidget, UILabel, UISprite, UIPanel, UIToggle, UIButton, UIPlaySound, UIEventListener, NGUIDebug.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public float fillAmount = 1;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1;
    public Vector2 clipOffset;
}

public class UIToggle : MonoBehaviour
{
    public bool startsActive;
}

/// <summary>Pressing the button runs onClick, which the scene wires as NGUI's inspector would.</summary>
public class UIButton : MonoBehaviour
{
    public List<System.Action> onClick = new List<System.Action>();
}

public class UIPlaySound : MonoBehaviour { }

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

public static class NGUIDebug
{
    public static void Log(string text) { Debug.Log(text); }
}
