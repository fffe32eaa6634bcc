// Replacement for DOTween (DG.Tweening): the chainable settings and callbacks of a tween, Pause/Play, and TweenParams.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }

        /// <summary>
        /// DOTween's SetAs copies every setting the TweenParams holds, such as ease, loops, delay
        /// and callbacks; this stub copies only isSpeedBased.
        /// </summary>
        public static T SetAs<T>(this T t, TweenParams tweenParams) where T : Tween { t.isSpeedBased = tweenParams.isSpeedBased; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween { t.onWaypointChange = action; return t; }

        // Only AxisConstraint.None is used, so no axis is locked.
        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath, AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        {
            t.plugOptions.isClosedPath = closePath;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween { t.isPlaying = false; return t; }

        public static T Play<T>(this T t) where T : Tween { t.isPlaying = true; return t; }
    }

    public class TweenParams
    {
        internal bool isSpeedBased;

        public TweenParams SetSpeedBased(bool isSpeedBased = true) { this.isSpeedBased = isSpeedBased; return this; }
    }
}
