// Stand-in for NGUI's tweens: UITweener, TweenPosition, TweenScale, TweenRotation, TweenAlpha, TweenColor, TweenVolume. While enabled they advance by unscaled time and write their value each frame.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1;
    float factor;
    float amountPerDelta = 1;

    float Speed { get { return duration > 0 ? 1f / duration : 1000f; } }

    void Update()
    {
        factor += amountPerDelta * Speed * Engine.FrameTime;
        if (style == Style.Loop)
        {
            if (factor > 1) factor -= (float)Math.Floor(factor);
        }
        else if (style == Style.PingPong)
        {
            if (factor > 1) { factor = 1 - (factor - 1); amountPerDelta = -amountPerDelta; }
            else if (factor < 0) { factor = -factor; amountPerDelta = -amountPerDelta; }
        }
        if (style == Style.Once && (factor > 1 || factor < 0))
        {
            factor = Mathf.Clamp(factor, 0, 1);
            Sample(factor);
            // Finishing only disables the tween here; NGUI's UITweener also runs its onFinished
            // delegates at this point.
            enabled = false;
            return;
        }
        Sample(factor);
    }

    protected abstract void Sample(float t);

    public void Play() { Play(true); }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    void Play(bool forward)
    {
        amountPerDelta = Math.Abs(amountPerDelta) * (forward ? 1 : -1);
        enabled = true;
    }

    public void Toggle()
    {
        amountPerDelta = factor > 0 ? -amountPerDelta : Math.Abs(amountPerDelta);
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = amountPerDelta < 0 ? 1 : 0;
        Sample(factor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float t) { transform.localPosition = from + (to - from) * t; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float t) { transform.localScale = from + (to - from) * t; }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float t) { transform.localRotation = Quaternion.Euler(from + (to - from) * t); }
}

/// <summary>Fades the UIWidget or the UIPanel on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;
    protected override void Sample(float t)
    {
        float value = from + (to - from) * t;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = value;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.alpha = value;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void Sample(float t)
    {
        UIWidget widget = GetComponent<UIWidget>();
        // Only a UIWidget is tinted here, while NGUI's TweenColor can also tint a Renderer's
        // material or a Light on the object.
        if (widget != null) widget.color = new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
    }
}

public class TweenVolume : UITweener
{
    public float from = 1, to = 1;
    protected override void Sample(float t) { GetComponent<AudioSource>().volume = from + (to - from) * t; }

    public static TweenVolume Begin(GameObject go, float duration, float targetVolume)
    {
        TweenVolume tween = go.GetComponent<TweenVolume>() ?? go.AddComponent<TweenVolume>();
        tween.from = go.GetComponent<AudioSource>().volume;
        tween.to = targetVolume;
        tween.duration = duration;
        tween.style = Style.Once;
        tween.PlayForward();
        tween.ResetToBeginning();
        return tween;
    }
}
