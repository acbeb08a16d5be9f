// Stand-in for the DOTween tweening asset (DG.Tweening): delayed calls and the position, scale and
// colour tweens the scripts start, written from their calls, not DOTween's code. Tweens advance
// every frame through a hidden object kept across scenes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Restart, Yoyo }
    public enum Ease { Linear, InOutSine }

    public class Tween
    {
        internal float duration, elapsed;
        internal bool ignoreTimeScale;
        internal int loops = 1;
        internal LoopType loopType;
        /// <summary>
        /// A tween whose ease is never set stays Linear in this stub, whereas DOTween's default
        /// ease is OutQuad.
        /// </summary>
        internal Ease ease;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal UnityEngine.Object target;
        bool killed;

        /// <summary>
        /// Kill here takes no complete flag, unlike DOTween's Kill(bool complete = false). As in
        /// DOTween by default, a killed tween never runs its onComplete.
        /// </summary>
        public void Kill() { killed = true; }

        /// <summary>Moves on by this frame's time; false once finished.</summary>
        internal bool Step()
        {
            if (killed || (!ReferenceEquals(target, null) && target == null)) return false;
            elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            int cycle = duration <= 0 ? 0 : (int)(elapsed / duration);
            bool done = loops >= 0 && cycle >= loops;
            float t = done || duration <= 0 ? 1 : elapsed / duration - cycle;
            if (done && loopType == LoopType.Yoyo && loops % 2 == 0) t = 0;
            else if (!done && loopType == LoopType.Yoyo && cycle % 2 == 1) t = 1 - t;
            apply?.Invoke(ease == Ease.InOutSine ? (float)(1 - Math.Cos(Math.PI * t)) / 2 : t);
            if (done) onComplete?.Invoke();
            return !done;
        }

        internal static Tween Start(float duration, UnityEngine.Object target, Action<float> apply, bool ignoreTimeScale = false)
        {
            Tween tween = new Tween { duration = duration, target = target, apply = apply, ignoreTimeScale = ignoreTimeScale };
            TweenRunner.Add(tween);
            return tween;
        }
    }

    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        static List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (runner == null)
            {
                GameObject holder = new GameObject("[DOTween]");
                DontDestroyOnLoad(holder);
                runner = holder.AddComponent<TweenRunner>();
                tweens = new List<Tween>();
            }
            tweens.Add(tween);
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
                if (!tween.Step()) tweens.Remove(tween);
        }
    }

    public static class DOVirtual
    {
        /// <summary>Calls back after the delay, on real time unless told otherwise.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tween tween = Tween.Start(delay, null, null, ignoreTimeScale);
            tween.onComplete = callback;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localPosition;
            return Tween.Start(duration, target, t => target.localPosition = Vector3.Lerp(from, endValue, t));
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return Tween.Start(duration, target, t => target.localScale = Vector3.Lerp(from, endValue, t));
        }

        public static Tween DOColor(this Material target, Color endValue, float duration)
        {
            Color from = target.color;
            return Tween.Start(duration, target, t => target.color = Color.Lerp(from, endValue, t));
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.loops = loops;
            tween.loopType = loopType;
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }
    }
}
