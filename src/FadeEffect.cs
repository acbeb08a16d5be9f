/*
 * DoFade builds a bare object that runs the whole fade from its own Update on unscaled time, so
 * time scale does not slow it. The message goes out once, when the screen is fully black, and the
 * object destroys itself when the fade back in ends.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the screen to black over fadeTime, sends the method to the target, holds, then fades
/// back in and goes.
/// </summary>
public class FadeEffect : MonoBehaviour
{
    public Image cover;
    public float fadeTime;
    public float holdTime;
    public GameObject target;
    public string methodName;
    float elapsed;
    bool sent;

    public static void DoFade(float fadeTime, GameObject target, string methodName, float holdTime = 0)
    {
        FadeEffect fade = new GameObject("FadeEffect").AddComponent<FadeEffect>();
        fade.cover = fade.gameObject.AddComponent<Image>();
        fade.cover.color = Color.clear;
        fade.fadeTime = fadeTime;
        fade.holdTime = holdTime;
        fade.target = target;
        fade.methodName = methodName;
    }

    void Update()
    {
        elapsed += Time.unscaledDeltaTime;
        if (!sent && elapsed >= fadeTime)
        {
            sent = true;
            target.SendMessage(methodName);
        }
        // For fadeTime 1 and holdTime 2: at 0.5 s alpha is 0.5; at 2 s the formula gives 2,
        // clamped to 1 for the hold; at 3.5 s it is 0.5; at 4 s it is 0 and the object is
        // destroyed.
        float alpha = elapsed < fadeTime ? elapsed / fadeTime : 1 - (elapsed - fadeTime - holdTime) / fadeTime;
        cover.color = new Color(0, 0, 0, Mathf.Clamp01(alpha));
        if (elapsed >= fadeTime * 2 + holdTime)
        {
            Destroy(gameObject);
        }
    }
}
