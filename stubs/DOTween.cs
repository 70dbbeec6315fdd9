// Stand-in for DOTween (DG.Tweening): a tween sets its end value at once.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { OutBack }

    public class Tweener
    {
        /// <summary>
        /// Ease and update mode are ignored here, unlike in DOTween.
        /// </summary>
        public Tweener SetEase(Ease ease) => this;
        public Tweener SetUpdate(bool isIndependentUpdate) => this;
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            target.localScale = endValue;
            return new Tweener();
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            target.color = endValue;
            return new Tweener();
        }
    }
}
