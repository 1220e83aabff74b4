// Stand-in for DOTween: tweens that run on Time.deltaTime from one hidden engine object's Update. Only what
// the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutSine,
        OutQuad
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum PathType
    {
        Linear
    }

    public enum PathMode
    {
        Full3D
    }

    public class Tween
    {
        internal readonly object Target;
        internal bool Killed;
        private readonly float _duration;
        private readonly Func<Action<float>> _begin;
        private Action<float> _apply;
        private float _delay;
        private float _elapsed;
        private int _loops = 1;
        private LoopType _loopType;
        private Ease _ease = Ease.OutQuad;
        private Action _onComplete;

        // begin takes the start value when the tween begins and gives back the setter of its progress.
        internal Tween(object target, float duration, Func<Action<float>> begin)
        {
            Target = target;
            _duration = duration;
            _begin = begin;
            TweenRunner.Add(this);
        }

        public Tween SetLoops(int loops, LoopType loopType)
        {
            _loops = loops;
            _loopType = loopType;
            return this;
        }

        public Tween SetEase(Ease ease)
        {
            _ease = ease;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            _delay = delay;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            _onComplete = action;
            return this;
        }

        // Returns true once the last loop has ended on its end value.
        internal bool Advance(float deltaTime)
        {
            _elapsed += deltaTime;
            if (_elapsed < _delay)
                return false;
            if (_apply == null)
                _apply = _begin();
            int loop = (int)((_elapsed - _delay) / _duration);
            bool done = _loops >= 0 && loop >= _loops;
            float t = (_elapsed - _delay - loop * _duration) / _duration;
            if (done)
            {
                loop = _loops - 1;
                t = 1;
            }
            if (_loopType == LoopType.Yoyo && loop % 2 == 1)
                t = 1 - t;
            _apply(Evaluate(t));
            if (done && _onComplete != null)
                _onComplete();
            return done;
        }

        // Runs past the last loop, so it ends on its end value; an endless tween has no end and is left.
        internal void Complete()
        {
            if (_loops >= 0)
                Advance(_delay + (_loops + 1) * _duration - _elapsed);
        }

        private float Evaluate(float t)
        {
            switch (_ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                default:
                    return t * (2 - t);
            }
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner _ins;
        private readonly List<Tween> _tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (_ins == null)
                _ins = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            _ins._tweens.Add(tween);
        }

        internal static void Kill(object target, bool complete)
        {
            if (_ins == null)
                return;
            foreach (var tween in _ins._tweens.ToArray())
            {
                if (tween.Target != target || tween.Killed)
                    continue;
                tween.Killed = true;
                if (complete)
                    tween.Complete();
            }
        }

        private void Update()
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (!tween.Killed && tween.Advance(Time.deltaTime))
                    tween.Killed = true;
            }
            _tweens.RemoveAll(tween => tween.Killed);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return t => target.localScale = Lerp(from, endValue, t);
            });
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                Vector3 from = target.eulerAngles;
                return t => target.eulerAngles = Lerp(from, endValue, t);
            });
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                Vector3 from = target.position;
                return t => target.position = Lerp(from, endValue, t);
            });
        }

        // Linear path from the current position through the points, at a constant speed.
        public static Tween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
        {
            return new Tween(target, duration, () =>
            {
                // Segment lengths here ignore z and pathType and pathMode are not read, whereas
                // DOTween measures a Full3D path in three dimensions.
                var points = new List<Vector3> { target.position };
                points.AddRange(path);
                float length = 0;
                for (int i = 1; i < points.Count; i++)
                    length += Vector2.Distance(points[i - 1], points[i]);
                return t =>
                {
                    float left = t * length;
                    for (int i = 1; i < points.Count; i++)
                    {
                        float step = Vector2.Distance(points[i - 1], points[i]);
                        if (left <= step || i == points.Count - 1)
                        {
                            target.position = Lerp(points[i - 1], points[i], step > 0 ? Math.Min(left / step, 1) : 1);
                            return;
                        }
                        left -= step;
                    }
                };
            });
        }

        public static Tween DOColor(this Image target, Color endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                Color from = target.color;
                return t => target.color = new Color(from.r + (endValue.r - from.r) * t, from.g + (endValue.g - from.g) * t,
                    from.b + (endValue.b - from.b) * t, from.a + (endValue.a - from.a) * t);
            });
        }

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                float from = target.alpha;
                return t => target.alpha = from + (endValue - from) * t;
            });
        }

        // Drops the target's tweens; with complete, each one with an end is first set to it and calls OnComplete.
        public static void DOKill(this Component target, bool complete = false)
        {
            // Returns nothing, unlike DOTween's DOKill, which returns how many tweens it killed.
            TweenRunner.Kill(target, complete);
        }

        private static Vector3 Lerp(Vector3 from, Vector3 to, float t)
        {
            return from + (to - from) * t;
        }
    }
}
