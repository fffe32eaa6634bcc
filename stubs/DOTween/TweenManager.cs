// Replacement for DOTween (DG.Tweening): runs the tweens on the engine's frames from a hidden DontDestroyOnLoad object, and the eases.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent component;

        internal static T Add<T>(T tween, Object target, float duration) where T : Tween
        {
            if (component == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
            tween.target = target;
            tween.duration = duration;
            tween.createdFrame = Time.frameCount;
            tweens.Add(tween);
            return tween;
        }

        internal static int Kill(Object target, bool complete)
        {
            int killed = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.isActive || tween.target != target) continue;
                tween.Kill(complete);
                killed++;
            }
            return killed;
        }

        // A tween starts on the first update after the frame it was made in.
        internal static void Update()
        {
            for (int i = 0; i < tweens.Count; i++)
                if (tweens[i].createdFrame < Time.frameCount) tweens[i].Advance(tweens[i].isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            tweens.RemoveAll(tween => !tween.isActive);
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t);
                case Ease.InExpo: return t == 0 ? 0 : (float)System.Math.Pow(2, 10 * (t - 1));
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
                    if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
                    return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
                default: return t;
            }
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update() { TweenManager.Update(); }
    }
}
