// Stand-in for DOTween's DG.Tweening.Tween, Tweener, Sequence and TweenCallback: tweens advanced frame by frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public object target;
        internal float delay;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool active = true;
        double elapsed;

        protected Tween() { DOTweenComponent.Add(this); }

        internal void Step(float deltaTime) { elapsed += deltaTime; Advance(elapsed); }

        // Moves to `time` seconds after the tween was started (delay included); false once it has ended or been killed.
        // A tween whose target was destroyed ends silently.
        internal bool Advance(double time)
        {
            if (!active)
                return false;
            if (target is UnityEngine.Object o && o == null)
                return active = false;
            if (!Goto(time))
                return true;
            active = false;
            onComplete?.Invoke();
            return false;
        }

        // Applies the state at `time`; true when that is the end.
        internal abstract bool Goto(double time);

        public void Kill(bool complete = false)
        {
            if (complete)
                Advance(double.MaxValue);
            active = false;
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> startup;
        Action<float> apply;

        // startup reads the start value when the delay is over and returns the setter for an eased 0..1.
        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
        }

        internal override bool Goto(double time)
        {
            if (time < delay)
                return false;
            if (apply == null)
                apply = startup();
            float t = duration <= 0f ? 1f : (float)Math.Min(1.0, (time - delay) / duration);
            apply(t >= 1f ? 1f : Easing.Evaluate(ease, t));
            return t >= 1f;
        }
    }

    public class Sequence : Tween
    {
        readonly List<(double at, Tween tween)> items = new List<(double, Tween)>();

        internal void Add(Tween t)
        {
            DOTweenComponent.tweens.Remove(t);
            items.Add((duration, t));
            duration += t.delay + t.duration;
        }

        internal override bool Goto(double time)
        {
            time -= delay;
            bool done = true;
            foreach ((double at, Tween tween) in items)
                if (tween.active && (time < at || tween.Advance(time - at)))
                    done = false;
            return done;
        }
    }
}
