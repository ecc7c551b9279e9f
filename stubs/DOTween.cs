// Replacement for DOTween (DG.Tweening): tweens advanced each frame by a hidden behaviour.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { OutQuad, Linear }

    public class Tween
    {
        internal float duration, elapsed;
        internal Ease ease;
        internal Object target;
        internal Func<Action<float>> start;
        internal Action<float> apply;
        internal TweenCallback onPlay, onComplete;

        internal bool Advance(float dt)
        {
            if (target is not null && target == null) return true;
            if (apply == null)
            {
                apply = start();
                onPlay?.Invoke();
            }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            // Only Linear and OutQuad, computed as t*(2-t), exist here; DOTween offers many more
            // eases.
            apply(ease == Ease.Linear ? t : t * (2 - t));
            if (t < 1) return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public class Tweener : Tween { }

    class DOTweenComponent : MonoBehaviour
    {
        internal List<Tween> tweens = new List<Tween>();
        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
                if (tween.Advance(Time.deltaTime)) tweens.Remove(tween);
        }
    }

    public static class DOTween
    {
        internal static Tweener Add(Object target, float duration, Func<Action<float>> start)
        {
            var tween = new Tweener { target = target, duration = duration, start = start };
            Hidden<DOTweenComponent>.Get.tweens.Add(tween);
            return tween;
        }

        internal static Tweener Move(Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 to, float duration) =>
            Add(target, duration, () =>
            {
                Vector3 from = getter();
                return t => setter(from + (to - from) * t);
            });

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            Move(null, () => new Vector3(getter(), 0), v => setter(v.x), new Vector3(endValue, 0), duration);
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Move(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            DOTween.Move(target, () => target.localPosition, v => target.localPosition = v, new Vector3(target.localPosition.x, endValue, target.localPosition.z), duration);

        /// <summary>
        /// snapping is ignored here, unlike DOTween, which rounds the values to integers when it is
        /// true.
        /// </summary>
        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            DOTween.Move(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration);

        public static Tweener DOValue(this Slider target, float endValue, float duration) =>
            DOTween.Move(target, () => new Vector3(target.value, 0), v => target.value = v.x, new Vector3(endValue, 0), duration);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}
