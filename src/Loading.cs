using UnityEngine;
using DG.Tweening;

/// <summary>
/// Goes to a scene through the loading scene, which shows for loadingTime seconds first.
/// </summary>
public class Loading
{
    public static float loadingTime = 1f;

    public static void LoadScene(string sceneName, string loadingSceneName)
    {
        ChangeScene.lastSceneName = Application.loadedLevelName;
        Application.LoadLevel(loadingSceneName);
        DOVirtual.DelayedCall(loadingTime, () => Application.LoadLevel(sceneName));
    }
}
