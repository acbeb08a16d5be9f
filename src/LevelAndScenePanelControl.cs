/*
 * Show pushes LevelSelectPanel to WidgetManager, passing true.
 */
using milaTor.Widget;

public class LevelAndScenePanelControl
{
    public static LevelAndScenePanelControl instance = new LevelAndScenePanelControl();

    public void Show()
    {
        WidgetManager.Instance.Push(WidgetName.LevelSelectPanel, true);
    }
}
