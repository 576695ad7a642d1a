// Replacement for DOTween (DG.Tweening): the tweens the game calls move their value over their
// duration in game time (unscaled with SetUpdate(true)), end on the exact end value, then call
// OnComplete; a Sequence runs its tweens in turn. A hidden script of its own drives them each frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Component target;
        internal float duration, elapsed;
        internal bool unscaled, started;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        /// <summary>Moves on by dt; true once it has ended.</summary>
        internal virtual bool Step(float dt)
        {
            if (!started) { started = true; if (begin != null) begin(); }
            elapsed += dt;
            float t = duration <= 0 ? 1f : Math.Min(1f, elapsed / duration);
            apply(t);
            if (t < 1f) return false;
            if (onComplete != null) onComplete();
            return true;
        }
    }

    public class Sequence : Tween
    {
        internal List<Tween> tweens = new List<Tween>();

        public Sequence Append(Tween t)
        {
            DOTween.Updater.active.Remove(t);
            tweens.Add(t);
            return this;
        }

        internal override bool Step(float dt)
        {
            while (tweens.Count > 0)
            {
                if (!tweens[0].Step(dt)) return false;
                tweens.RemoveAt(0);
                dt = 0;
            }
            if (onComplete != null) onComplete();
            return true;
        }
    }

    public static class DOTween
    {
        internal class Updater : MonoBehaviour
        {
            static Updater inst;
            internal static List<Tween> active { get { return Hidden.Get(ref inst).tweens; } }
            List<Tween> tweens = new List<Tween>();

            void Update()
            {
                foreach (var t in tweens.ToArray())
                {
                    if (t.target != null && t.target.gameObject.destroyed) { tweens.Remove(t); continue; }
                    if (t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime)) tweens.Remove(t);
                }
            }
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        internal static T Add<T>(T t) where T : Tween { Updater.active.Add(t); return t; }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tween Make(Component target, float duration, Action begin, Action<float> apply)
        {
            return DOTween.Add(new Tween { target = target, duration = duration, begin = begin, apply = apply });
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = default(Vector3), to = new Vector3(endValue, endValue, endValue);
            return Make(target, duration, () => from = target.localScale, t => target.localScale = Vector3.Lerp(from, to, t));
        }

        /// <summary>Shakes the scale by punch, fading out, and ends back on the scale it started from.</summary>
        public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            // elasticity is ignored in this stub and only vibrato shapes the swing; in DOTween,
            // elasticity sets how far the punch swings back beyond the starting scale.
            Vector3 from = default(Vector3);
            return Make(target, duration, () => from = target.localScale,
                t => target.localScale = from + punch * (float)(Math.Sin(t * Math.PI * vibrato / 2) * (1 - t)));
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return Make(target, duration, () => from = target.localPosition.y,
                t => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * t, target.localPosition.z));
        }

        public static Tween DOColor(this Image target, Color endValue, float duration)
        {
            Color from = default(Color);
            return Make(target, duration, () => from = target.color, t => target.color = Color.Lerp(from, endValue, t));
        }

        public static Tween DOFillAmount(this Image target, float endValue, float duration)
        {
            float from = 0;
            return Make(target, duration, () => from = target.fillAmount, t => target.fillAmount = from + (endValue - from) * t);
        }
    }
}
