/*
 * Each top-bar click shows its panel and pushes it onto WidgetManager's stack, and leaves the
 * panels below it shown.
 */
using UnityEngine;
using milaTor.Widget;

public class TopBarW : MonoBehaviour
{
    public void OnDailyClick()
    {
        WidgetManager.Instance.Push(WidgetName.DailyPanel, true);
    }

    public void OnFirstPuechaseClick()
    {
        WidgetManager.Instance.Push(WidgetName.FirstPuechasePanel, true);
    }
}
