// Stand-in for the cross-promotion service (PromotSystem): the promotion switch, on, and a UI
// animation that only keeps time. Written from the scripts' calls.
using UnityEngine;
using UnityEngine.Events;

namespace PromotSystem
{
    public class PromotSystemManagers
    {
        static PromotSystemManagers instance;
        public bool enablePromot = true;

        static PromotSystemManagers() { Host.Resetting += () => instance = null; }

        public static PromotSystemManagers Instance() { return instance ?? (instance = new PromotSystemManagers()); }
    }

    /// <summary>Plays for its duration: with loop 0 once, then the end action; otherwise it keeps looping.</summary>
    public class UiAnimation : MonoBehaviour
    {
        public int loop;
        public float duration = 1;
        public bool isPlaying;
        float playedTime;
        UnityAction onEnd;

        public void PlayOnce(UnityAction endAction, bool restart)
        {
            onEnd = endAction;
            if (restart || !isPlaying) playedTime = 0;
            isPlaying = true;
        }

        void Update()
        {
            if (!isPlaying) return;
            playedTime += Time.unscaledDeltaTime;
            if (playedTime < duration) return;
            if (loop != 0)
            {
                playedTime -= duration;
                return;
            }
            isPlaying = false;
            if (onEnd != null) onEnd();
        }
    }
}
