// Stand-in for DOTween (Demigiant, DG.Tweening): tweens that interpolate over scaled or unscaled time, stepped by the engine's player loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InOutQuart,
        InBack,
        OutBack
    }

    public abstract class Tween
    {
        public object target;
        internal Ease ease;
        internal bool independent, started, active = true;
        internal int loops = 1, loopsDone;
        internal float elapsed;
        internal TweenCallback onUpdate, onComplete;
        internal const float Eps = 1e-5f;   // frame times summed in float reach a duration only roughly

        internal abstract float Duration { get; }

        internal virtual void Startup()
        {
        }

        // Sets the values for a time (seconds into the current loop, 0..Duration).
        internal abstract void Apply(float time);

        internal virtual void Rewind()
        {
        }

        internal virtual bool TargetGone()
        {
            return target is UnityEngine.Object o && o == null;
        }

        internal void Start()
        {
            if (!started)
            {
                started = true;
                Startup();
            }
        }

        internal void Goto(float time)
        {
            Apply(time);
            onUpdate?.Invoke();
        }

        internal void Finish()
        {
            active = false;
            onComplete?.Invoke();
        }

        internal void Advance(float dt)
        {
            Start();
            elapsed += dt;
            while (Duration > 0 && elapsed >= Duration - Eps && (loops < 0 || loopsDone + 1 < loops))
            {
                Goto(Duration);
                if (!active)
                {
                    return;
                }
                elapsed = Math.Max(0, elapsed - Duration);
                loopsDone++;
                Rewind();
            }
            bool done = elapsed >= Duration - Eps;
            Goto(done ? Duration : elapsed);
            if (active && done)
            {
                Finish();
            }
        }

        public void Kill(bool complete = false)
        {
            if (active && complete)
            {
                Start();
                Goto(Duration);
                Finish();
            }
            active = false;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            float u = t - 1;
            return ease switch
            {
                Ease.InQuad => t * t,
                Ease.OutQuad => -t * (t - 2),
                Ease.InOutQuart => t < 0.5f ? 8 * t * t * t * t : 1 - 8 * u * u * u * u,
                Ease.InBack => t * t * ((s + 1) * t - s),
                Ease.OutBack => u * u * ((s + 1) * u + s) + 1,
                _ => t
            };
        }
    }

    public class Tweener : Tween
    {
        private readonly float duration;
        private readonly Func<Action<float>> setup;
        private Action<float> setter;

        // setup reads the start value when the tween starts and gives the setter of an eased 0..1.
        internal Tweener(object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
            ease = Ease.OutQuad;
        }

        internal override float Duration
        {
            get { return duration; }
        }

        internal override void Startup()
        {
            setter = setup();
        }

        internal override void Apply(float time)
        {
            setter(Evaluate(ease, duration > 0 ? time / duration : 1));
        }
    }

    public class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        private float duration;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal override float Duration
        {
            get { return duration; }
        }

        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += t.Duration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal override void Apply(float time)
        {
            float p = duration > 0 ? duration * Evaluate(ease, time / duration) : 0;
            foreach (KeyValuePair<float, Tween> item in items)
            {
                Tween t = item.Value;
                if (p < item.Key || !t.active)
                {
                    continue;
                }
                t.Start();
                bool done = p - item.Key >= t.Duration - Eps;
                t.Goto(done ? t.Duration : p - item.Key);
                if (done)
                {
                    t.Finish();
                }
            }
        }

        internal override void Rewind()
        {
            foreach (KeyValuePair<float, Tween> item in items)
            {
                item.Value.active = true;
            }
        }

        internal override bool TargetGone()
        {
            return base.TargetGone() || items.Exists(i => i.Value.TargetGone());
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        internal static void Step(float scaledDt, float unscaledDt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active)
                {
                    continue;
                }
                if (t.TargetGone())
                {
                    t.active = false;
                    continue;
                }
                t.Advance(t.independent ? unscaledDt : scaledDt);
            }
            tweens.RemoveAll(t => !t.active);
        }

        internal static void Clear()
        {
            tweens.Clear();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new Tweener(null, duration, () =>
            {
                float start = getter();
                return e => setter(start + (endValue - start) * e);
            }));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        /// <summary>
        /// This stub only compares each tween's target with the argument and has no complete flag,
        /// while DOTween's Kill(targetOrId, complete) also matches tweens by id.
        /// </summary>
        public static int Kill(object targetOrId)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && t.target != null && t.target.Equals(targetOrId))
                {
                    t.Kill();
                    count++;
                }
            }
            return count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independent = isIndependentUpdate;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return e => target.localScale = start + (endValue - start) * e;
            }));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                Vector3 start = target.position;
                return e => target.position = start + (endValue - start) * e;
            }));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                float start = target.color.a;
                return e =>
                {
                    Color c = target.color;
                    c.a = start + (endValue - start) * e;
                    target.color = c;
                };
            }));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                float start = target.alpha;
                return e => target.alpha = start + (endValue - start) * e;
            }));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                float start = target.anchoredPosition.y;
                return e => target.anchoredPosition = new Vector2(target.anchoredPosition.x, start + (endValue - start) * e);
            }));
        }
    }
}
