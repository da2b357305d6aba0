// DG.Tweening — working replacement for the DOTween tween library, written from the game's calls (not from
// DOTween's code). Tweens run over the engine stand-in's frames: a hidden "[DOTween]" object kept across scene
// loads updates them by Time.deltaTime (or unscaledDeltaTime with SetUpdate(true) / ignoreTimeScale). A tween whose
// target (a Transform, or the Renderer owning a Material) is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core { static class Placeholder { } }
namespace DG.Tweening.Plugins.Options { static class Placeholder { } }

namespace DG.Tweening
{
    public delegate void TweenCallback();
    /// <summary>
    /// Here LoopType has only Restart and Ease only Linear and OutQuad; DOTween also has Yoyo and
    /// Incremental loops and many more eases.
    /// </summary>
    public enum LoopType { Restart }
    public enum Ease { Linear, OutQuad }
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal object id;
        internal int loops = 1, done;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, killed;
        internal float duration, elapsed;
        internal TweenCallback onComplete;
        internal float Eased(float pos)
        {
            float t = duration > 0 ? Math.Clamp(pos / duration, 0f, 1f) : 1f;
            return ease == Ease.Linear ? t : -t * (t - 2f);
        }
        internal abstract void Goto(float pos);
        internal virtual bool Dead() => false;
        internal virtual bool Has(object target) => false;
        internal void Step(float dt)
        {
            elapsed += dt;
            while (elapsed >= duration)
            {
                Goto(duration);
                if (loops >= 0 && ++done >= loops) { killed = true; onComplete?.Invoke(); return; }
                if (duration <= 0) return;
                elapsed -= duration;
            }
            Goto(elapsed);
        }
    }

    public class Tweener : Tween
    {
        internal UnityEngine.Object target;
        internal Action start;
        internal Action<float> set;
        bool started;
        internal override void Goto(float pos)
        {
            if (!started) { started = true; start?.Invoke(); }
            set?.Invoke(Eased(pos));
        }
        internal override bool Dead() => target is object && !target;
        internal override bool Has(object t) => ReferenceEquals(t, target);
    }

    public class Sequence : Tween
    {
        internal readonly List<Tween> items = new List<Tween>();
        internal override void Goto(float pos)
        {
            float p = Eased(pos) * duration, at = 0;
            foreach (var t in items)
            {
                if (p < at) break;
                t.Goto(Math.Min(p - at, t.duration));
                at += t.duration;
            }
        }
        internal override bool Dead() => items.Exists(t => t.Dead());
    }

    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        internal readonly List<Tween> tweens = new List<Tween>();
        internal static DOTweenComponent Get()
        {
            if (!instance)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            return instance;
        }
        internal static List<Tween> Running => instance ? instance.tweens : new List<Tween>();
        internal static T Add<T>(T t) where T : Tween { Get().tweens.Add(t); return t; }
        void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (t.Dead()) t.killed = true;
                else t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() => DOTweenComponent.Add(new Sequence { ease = Ease.Linear });
        /// <summary>
        /// Unlike DOTween's Kill, this one takes no complete argument, so a killed tween never
        /// jumps to its end or fires onComplete.
        /// </summary>
        public static int Kill(object targetOrId)
        {
            int n = 0;
            foreach (var t in DOTweenComponent.Running)
                if (!t.killed && (Equals(t.id, targetOrId) || t.Has(targetOrId))) { t.killed = true; n++; }
            return n;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
            DOTweenComponent.Add(new Tweener { duration = delay, unscaled = ignoreTimeScale, onComplete = callback });
    }

    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T t, object objectId) where T : Tween { t.id = objectId; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static Sequence Append(this Sequence s, Tween t)
        {
            DOTweenComponent.Running.Remove(t);
            s.items.Add(t);
            s.duration += t.duration;
            return s;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Make(UnityEngine.Object target, float duration, Action start, Action<float> set) =>
            DOTweenComponent.Add(new Tweener { target = target, duration = duration, start = start, set = set });

        /// <summary>
        /// DOTween makes the material itself the target of this tween. This stub instead targets a
        /// Renderer, found when the tween is made, whose shared material is this one, so the tween
        /// is dropped when that Renderer is destroyed. Only a material with no such Renderer is its
        /// own target.
        /// </summary>
        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            Color a = default;
            var owner = Array.Find(UnityEngine.Object.FindObjectsOfType<Renderer>(true), r => ReferenceEquals(r.sharedMaterial, target));
            return Make(owner ? owner : target, duration, () => a = target.color, t => target.color = new Color(
                a.r + (endValue.r - a.r) * t, a.g + (endValue.g - a.g) * t, a.b + (endValue.b - a.b) * t, a.a + (endValue.a - a.a) * t));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 a = default;
            return Make(target, duration, () => a = target.position, t => target.position = a + (endValue - a) * t);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 a = default, d = default;
            return Make(target, duration, () =>
            {
                a = target.eulerAngles;
                d = new Vector3(Shortest(endValue.x - a.x), Shortest(endValue.y - a.y), Shortest(endValue.z - a.z));
            }, t => target.rotation = Quaternion.Euler(a + d * t));
        }

        static float Shortest(float d) { d %= 360f; return d > 180f ? d - 360f : d < -180f ? d + 360f : d; }
    }
}
