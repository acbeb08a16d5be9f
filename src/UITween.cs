using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// Shows and hides its object by scale: hidden is scaled to zero, shown is the scale it woke with
/// (one when it woke hidden). The static calls reach every UITween of a name.
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName;
    public float duration = 0.3f;
    static readonly List<UITween> all = new List<UITween>();
    Vector3 shownScale;
    Tween tween;

    void Awake()
    {
        shownScale = transform.localScale == Vector3.zero ? Vector3.one : transform.localScale;
        all.Add(this);
    }

    void OnDestroy()
    {
        all.Remove(this);
    }

    static List<UITween> Named(string name)
    {
        all.RemoveAll(t => t == null);
        return all.FindAll(t => t.tweenName == name);
    }

    public static void ShowTween(string name)
    {
        foreach (UITween t in Named(name)) t.Show();
    }

    public static void HideTween(string name)
    {
        foreach (UITween t in Named(name)) t.Hide();
    }

    public static void SetTweenHide(string name)
    {
        foreach (UITween t in Named(name)) t.SetScale(Vector3.zero);
    }

    public void Show()
    {
        Play(shownScale);
    }

    public void Hide()
    {
        Play(Vector3.zero);
    }

    public void SetShow()
    {
        SetScale(shownScale);
    }

    void SetScale(Vector3 scale)
    {
        if (tween != null) tween.Kill();
        transform.localScale = scale;
    }

    void Play(Vector3 scale)
    {
        if (tween != null) tween.Kill();
        tween = transform.DOScale(scale, duration);
    }
}
