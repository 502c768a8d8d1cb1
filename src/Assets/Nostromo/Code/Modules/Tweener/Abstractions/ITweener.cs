using System;
using UnityEngine;

namespace Nostromo.Code.Modules.Tweener.Abstractions
{
    /// <summary>
    /// Both calls return an ITween handle for controlling the started tween.
    /// </summary>
    public interface ITweener
    {
        ITween DelayedCall(float delay, Action callback);
        ITween TweenCanvasGroupAlphaTo(CanvasGroup canvasGroup, float alpha, float duration);
    }
}
