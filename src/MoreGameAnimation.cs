/*
 * Each frame, shows hasObject or noObject according to the promotion flag. While hasObject is
 * active, it replays yoAnimation once every timeDuration seconds of unscaled time, and each
 * finished cycle plays the yojoShake tween.
 */
using UnityEngine;
using PromotSystem;

public class MoreGameAnimation : MonoBehaviour {
    public bool hasPromote;
    public GameObject hasObject;
    public GameObject noObject;


    public float timeDuration;
    public UiAnimation yoAnimation;

    private float timer;
    private bool isPlaying;
	void Start () {
        // Starting the timer at timeDuration lets the first play begin on the first active frame.
        timer = timeDuration;
		
	}
	
	// Update is called once per frame
	void Update () {
        hasObject.SetActive( PromotSystemManagers.Instance().enablePromot);
        noObject.SetActive(!PromotSystemManagers.Instance().enablePromot);
        if (hasObject.activeInHierarchy||hasObject.activeSelf) {
            timer += Time.unscaledDeltaTime;
            if (!isPlaying&& timer > timeDuration) {
                isPlaying = true;
                UnityEngine.Events.UnityAction action= null;
                // With loop 0 the animation's completion callback ends the cycle. Otherwise a
                // 0.5-second delayed call ends it and clears isPlaying.
                if (yoAnimation.loop == 0) {
                    action = () => { EndPlayAnimation(); };
                }
                yoAnimation.PlayOnce(action, true);
                if (yoAnimation.loop != 0)
                {
                    DG.Tweening.DOVirtual.DelayedCall(0.5f, EndPlayAnimation);
                }
            }
          
            
        }
	}
    /// <summary>
    /// Resetting the timer makes the next play wait a full timeDuration.
    /// </summary>
    public void EndPlayAnimation() {
        timer = 0;
        isPlaying = false;
        UITween.ShowTween("yojoShake");
    }
}
