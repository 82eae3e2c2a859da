// Stand-in for DOTween (DG.Tweening): fades of a Text's or a CanvasGroup's alpha that really move over game time,
// sequences, loops, Kill, Complete and DOKill. A hidden "[DOTween]" object's Update moves the tweens each frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal bool killed;
        protected int loops = 1;
        readonly Func<float> _get;
        readonly Action<float> _set;
        readonly float _to, _duration;
        float _from, _elapsed;
        bool _begun;
        /// <summary>
        /// Left unset, the ease is Linear in this stub, whereas DOTween tweens default to OutQuad.
        /// </summary>
        Ease _ease;

        internal Tween() { }

        internal Tween(UnityEngine.Object target, Func<float> get, Action<float> set, float to, float duration)
        {
            this.target = target;
            _get = get;
            _set = set;
            _to = to;
            _duration = duration;
            DOTween.Play(this);
        }

        public Tween SetEase(Ease ease) { _ease = ease; return this; }
        /// <summary>
        /// Only Sequence.Step reads loops, so a single fade ignores the count in this stub, while
        /// DOTween repeats any tween it is set on.
        /// </summary>
        public Tween SetLoops(int loops) { this.loops = loops; return this; }
        public void Kill() { killed = true; }

        public void Complete()
        {
            if (killed) return;
            Finish();
            killed = true;
        }

        /// <summary>Moves the tween on by the time given; true once it has reached its end.</summary>
        internal virtual bool Step(float deltaTime)
        {
            if (!_begun) { _from = _get(); _begun = true; }
            _elapsed += deltaTime;
            float t = _duration <= 0 ? 1 : Math.Min(1, _elapsed / _duration);
            _set(_from + (_to - _from) * (_ease == Ease.InQuad ? t * t : t));
            return t >= 1;
        }

        internal virtual void Restart() { _begun = false; _elapsed = 0; }

        internal virtual void Finish() { _set(_to); }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> _items = new List<Tween>();
        int _index;

        public Sequence Append(Tween tween)
        {
            DOTween.active.Remove(tween);
            _items.Add(tween);
            return this;
        }

        internal override bool Step(float deltaTime)
        {
            while (_index < _items.Count && _items[_index].Step(deltaTime))
            {
                _index++;
                deltaTime = 0;
            }
            if (_index < _items.Count) return false;
            // A loop count of -1 repeats forever.
            if (loops > 0 && --loops == 0) return true;
            _index = 0;
            foreach (Tween item in _items) item.Restart();
            return false;
        }

        internal override void Finish() { foreach (Tween item in _items) item.Finish(); }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static GameObject _runner;

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            Play(sequence);
            return sequence;
        }

        internal static void Play(Tween tween)
        {
            if (_runner == null)
            {
                _runner = new GameObject("[DOTween]");
                _runner.AddComponent<TweenRunner>();
            }
            active.Add(tween);
        }

        internal static void Update(float deltaTime)
        {
            active.RemoveAll(t => t.killed || (t.target is object && t.target == null));
            foreach (Tween tween in active.ToArray())
            {
                if (!tween.killed && tween.Step(deltaTime)) tween.killed = true;
            }
        }
    }

    class TweenRunner : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Text target, float endValue, float duration)
        {
            return new Tween(target, () => target.color.a, a => target.color.a = a, endValue, duration);
        }

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tween(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        public static void DOKill(this Component target)
        {
            foreach (Tween tween in DOTween.active) if (ReferenceEquals(tween.target, target)) tween.Kill();
        }
    }
}
