// Stands in for DOTween (DG.Tweening) as the game calls it: the Transform tweens DOLocalMove, DOLocalMoveY and DOScale,
// SetEase/SetDelay/OnComplete, DOTween.IsTweening. Tweens advance on UnityHost.FrameTick by Time.deltaTime, take their
// start value when their delay ends, end exactly at their target and then run OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    // the eases the game uses, plus DOTween's default (OutQuad)
    public enum Ease { Unset, Linear, OutQuad, InBack, OutBack }

    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Func<Action<float>> startup;
        private Action<float> m_apply;

        // true once the tween is at its end
        internal bool Step(float dt)
        {
            elapsed += dt;
            if (elapsed < delay) return false;
            if (m_apply == null) m_apply = startup();
            float t = duration > 0f ? Math.Min(1f, (elapsed - delay) / duration) : 1f;
            m_apply(t >= 1f ? 1f : Eval(ease, t));
            return t >= 1f;
        }

        static float Eval(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                default: return -t * (t - 2f);
            }
        }
    }

    /// <summary>
    /// Tweener adds nothing to Tween in this stub, unlike DOTween's Tweener, which adds members
    /// such as ChangeEndValue.
    /// </summary>
    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        static List<Tween> m_tweens = new List<Tween>();

        /// <summary>
        /// Takes only the target or id here. DOTween's IsTweening also has an optional
        /// alsoCheckIfIsPlaying argument.
        /// </summary>
        public static bool IsTweening(object targetOrId)
        {
            return m_tweens.Exists(t => Equals(t.target, targetOrId) && Alive(t));
        }

        internal static Tweener Add(object target, float duration, Func<Action<float>> startup)
        {
            Tweener t = new Tweener { target = target, duration = duration, startup = startup };
            m_tweens.Add(t);
            UnityHost.FrameTick -= Tick;
            UnityHost.FrameTick += Tick;
            return t;
        }

        static bool Alive(Tween t)
        {
            return !(t.target is UnityEngine.Object o) || o != null;
        }

        static void Tick()
        {
            foreach (Tween t in m_tweens.ToArray())
            {
                bool done = true;
                try
                {
                    done = !Alive(t) || t.Step(Time.deltaTime);
                    if (done && Alive(t) && t.onComplete != null) t.onComplete();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                if (done) m_tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return f => target.localPosition = from + (endValue - from) * f;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float from = target.localPosition.y;
                return f =>
                {
                    Vector3 p = target.localPosition;
                    p.y = from + (endValue - from) * f;
                    target.localPosition = p;
                };
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return f => target.localScale = from + (endValue - from) * f;
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
