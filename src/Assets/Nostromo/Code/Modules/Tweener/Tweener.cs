/*
 * Keeps the running tweens in a list and advances each one every frame by Time.deltaTime, then
 * drops those that are finished or killed. It builds tweens for a delayed callback and for fading
 * a CanvasGroup's alpha.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.rensavik.Unity.Converged;
using Nostromo.Code.Modules.Tweener.Abstractions;
using UnityEngine;

namespace Nostromo.Code.Modules.Tweener
{
    internal class Tweener : ConvergedMonoBehaviour, ITweener
    {
        private readonly List<Tween> tweens = new List<Tween>();

        public ITween DelayedCall(float delay, Action callback)
        {
            var tween = Add(new Tween(delay, progress => { }));
            tween.OnComplete(callback);
            return tween;
        }

        public ITween TweenCanvasGroupAlphaTo(CanvasGroup canvasGroup, float alpha, float duration)
        {
            // The start alpha is taken when the tween is created, not on its first update.
            var from = canvasGroup.alpha;
            return Add(new Tween(duration, progress => canvasGroup.alpha = from + (alpha - from) * progress));
        }

        private Tween Add(Tween tween)
        {
            tweens.Add(tween);
            return tween;
        }

        private void Update()
        {
            // Iterating a copy lets a completion callback start a new tween without changing the
            // list being enumerated. The new tween first advances on the next frame.
            foreach (var tween in tweens.ToList())
            {
                tween.Advance(Time.deltaTime);
            }
            tweens.RemoveAll(tween => tween.IsOver);
        }
    }
}
