using UnityEngine;
using DG.Tweening;

/// <summary>
/// Scene change with a transition: the current scene is recorded as the last one, and the new one
/// loads when the transition ends.
/// </summary>
public class ChangeScene
{
    public static string lastSceneName = string.Empty;

    public static void StartChange(string sceneName, float transitionTime)
    {
        lastSceneName = Application.loadedLevelName;
        DOVirtual.DelayedCall(transitionTime, () => Application.LoadLevel(sceneName));
    }
}
