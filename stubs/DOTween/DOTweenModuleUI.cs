// Replacement for DOTween (DG.Tweening): the UI shortcuts (colour of a Graphic, anchored position of a RectTransform).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
        {
            var tween = TweenManager.Add(new TweenerCore<Color, Color, ColorOptions>(), target, duration);
            tween.startup = () =>
            {
                Color start = target.color;
                return eased => target.color = Color.Lerp(start, endValue, eased);
            };
            return tween;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return ShortcutExtensions.To(target, () => target.anchoredPosition, value => target.anchoredPosition = value, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration)
        {
            return ShortcutExtensions.To(target, () => target.anchoredPosition3D, value => target.anchoredPosition3D = value, endValue, duration);
        }
    }
}
