// Replacement for DOTween (DG.Tweening): the Transform shortcuts (move, rotate, scale, path) and DOKill.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.Kill(target, complete);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.position, value => target.position = value, endValue, duration, snapping);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, () => new Vector3(target.position.x, 0, 0), value => target.position = new Vector3(value.x, target.position.y, target.position.z), new Vector3(endValue, 0, 0), duration, snapping);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, () => new Vector3(0, target.position.y, 0), value => target.position = new Vector3(target.position.x, value.y, target.position.z), new Vector3(0, endValue, 0), duration, snapping);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, () => new Vector3(0, 0, target.position.z), value => target.position = new Vector3(target.position.x, target.position.y, value.z), new Vector3(0, 0, endValue), duration, snapping);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.localPosition, value => target.localPosition = value, endValue, duration, snapping);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localScale, value => target.localScale = value, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, Vector3.one * endValue, duration);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.eulerAngles, value => target.eulerAngles = value, endValue, duration, mode);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.localEulerAngles, value => target.localEulerAngles = value, endValue, duration, mode);
        }

        // The path starts where the target is when the tween starts (waypoint 0) and goes through the given points at an even speed.
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var tween = TweenManager.Add(new TweenerCore<Vector3, Path, PathOptions>(), target, duration);
            tween.startup = () =>
            {
                List<Vector3> points = new List<Vector3> { target.position };
                points.AddRange(path);
                if (tween.plugOptions.isClosedPath) points.Add(target.position);
                List<Vector3> samples = new List<Vector3> { points[0] };
                List<float> lengths = new List<float> { 0 }, waypointLengths = new List<float> { 0 };
                int steps = pathType == PathType.Linear ? 1 : resolution;
                for (int i = 0; i < points.Count - 1; i++)
                {
                    for (int step = 1; step <= steps; step++)
                    {
                        Vector3 point = pathType == PathType.Linear ? points[i + 1] : CatmullRom(points, i, (float)step / steps, tween.plugOptions.isClosedPath);
                        lengths.Add(lengths[lengths.Count - 1] + Vector3.Distance(samples[samples.Count - 1], point));
                        samples.Add(point);
                    }
                    waypointLengths.Add(lengths[lengths.Count - 1]);
                }
                float length = lengths[lengths.Count - 1];
                if (tween.isSpeedBased) tween.duration = length / duration;
                int waypoint = -1;
                return eased =>
                {
                    float distance = length * eased;
                    int k = lengths.FindIndex(1, l => l >= distance);
                    if (k < 0) k = lengths.Count - 1;
                    float segment = lengths[k] - lengths[k - 1];
                    target.position = segment > 0 ? Vector3.Lerp(samples[k - 1], samples[k], (distance - lengths[k - 1]) / segment) : samples[k];
                    int reached = waypointLengths.FindLastIndex(l => l <= distance);
                    if (reached == waypoint) return;
                    waypoint = reached;
                    if (tween.onWaypointChange != null) tween.onWaypointChange(reached);
                };
            };
            return tween;
        }

        private static Vector3 CatmullRom(List<Vector3> points, int i, float t, bool closed)
        {
            int last = points.Count - 1;
            Vector3 p0 = i > 0 ? points[i - 1] : closed ? points[last - 1] : points[0];
            Vector3 p1 = points[i], p2 = points[i + 1];
            Vector3 p3 = i + 2 <= last ? points[i + 2] : closed ? points[1] : points[last];
            return 0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));
        }

        internal static TweenerCore<Vector3, Vector3, VectorOptions> To(Component target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, bool snapping = false)
        {
            var tween = TweenManager.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(), target, duration);
            tween.startup = () =>
            {
                Vector3 start = getter();
                return eased =>
                {
                    Vector3 value = start + (endValue - start) * eased;
                    setter(snapping ? new Vector3((float)Math.Round(value.x), (float)Math.Round(value.y), (float)Math.Round(value.z)) : value);
                };
            };
            return tween;
        }

        // Fast turns each angle the short way; FastBeyond360 goes from the current angles to the given ones, past 360 if asked.
        private static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rotate(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            var tween = TweenManager.Add(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(), target, duration);
            tween.startup = () =>
            {
                Vector3 start = getter(), change = endValue - start;
                if (mode == RotateMode.Fast) change = new Vector3(ShortAngle(change.x), ShortAngle(change.y), ShortAngle(change.z));
                return eased => setter(start + change * eased);
            };
            return tween;
        }

        private static float ShortAngle(float angle)
        {
            angle %= 360;
            return angle > 180 ? angle - 360 : angle < -180 ? angle + 360 : angle;
        }
    }
}
