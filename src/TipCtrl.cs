/*
 * Hides both tips at start. Outside free mode, it shows Tip1 after 4 seconds, then swaps between
 * Tip1 and Tip2 every 4 seconds, forever.
 */
using UnityEngine;

public class TipCtrl : MonoBehaviour
{
    void Start()
    {
        UITween.SetTweenHide("Tip1");
        UITween.SetTweenHide("Tip2");
        if (!ModeInfo.GetSington().IsInFreeMode())
        {
            Invoke("ShowTip1", 4f);
        }
    }
    void ShowTip1()
    {
        UITween.HideTween("Tip2");
        UITween.ShowTween("Tip1");
        Invoke("ShowTip2",4f);
    }
    void ShowTip2()
    {
        UITween.HideTween("Tip1");
        UITween.ShowTween("Tip2");
        Invoke("ShowTip1", 4f);
    }
}
