/*
 * Seven named values, numbered from zero in declared order, one per widget.
 */
using UnityEngine;

namespace milaTor.Widget
{
    public enum WidgetName
    {
        TopBar,
        ShopPanel,
        SettingPanel,
        DailyPanel,
        LevelSelectPanel,
        FirstPuechasePanel,
        FirstPuechaseTipPanel

    }
}
