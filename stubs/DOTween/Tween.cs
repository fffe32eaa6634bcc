// Replacement for DOTween (DG.Tweening): tweens, their settings and state, and the enums the scripts use.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, OutCubic, InQuart, OutQuart, InExpo, OutBounce }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Full3D }
    public enum AxisConstraint { None }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, delay, elapsedDelay, position;
        internal int loops = 1, createdFrame;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate, isSpeedBased, isPlaying = true, isActive = true, started;
        internal TweenCallback onComplete;
        internal TweenCallback<int> onWaypointChange;
        // Reads the start values when the tween starts and returns what sets the value at an eased progress.
        internal Func<Action<float>> startup;
        internal Action<float> apply;

        // An instance method (not an extension) so that scripts without `using DG.Tweening;` can call it too.
        public void Kill(bool complete = false)
        {
            if (!isActive) return;
            if (complete && loops != -1)
            {
                Start();
                Finish();
            }
            isActive = false;
        }

        internal void Start()
        {
            if (started) return;
            started = true;
            apply = startup();
        }

        // Moves the tween by deltaTime; a tween whose target is destroyed is killed.
        internal void Advance(float deltaTime)
        {
            if (target == null) isActive = false;
            if (!isActive || !isPlaying) return;
            if (elapsedDelay < delay)
            {
                elapsedDelay += deltaTime;
                if (elapsedDelay < delay) return;
                deltaTime = elapsedDelay - delay;
            }
            Start();
            position += deltaTime;
            // The small margin keeps a sum of frame steps that should equal the duration from falling a frame short.
            int loop = duration > 0 ? (int)(position / duration + 1e-4f) : int.MaxValue;
            if (loops != -1 && loop >= loops)
            {
                Finish();
                return;
            }
            float progress = (position - loop * duration) / duration;
            apply(TweenManager.Evaluate(ease, loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - progress : progress));
        }

        private void Finish()
        {
            apply(TweenManager.Evaluate(ease, loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1));
            isActive = false;
            if (onComplete != null) onComplete();
        }
    }

    public abstract class Tweener : Tween { }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        internal TPlugOptions plugOptions;
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions { }
    public struct QuaternionOptions { }
    public struct ColorOptions { }
    public struct PathOptions { internal bool isClosedPath; }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path { }
}
