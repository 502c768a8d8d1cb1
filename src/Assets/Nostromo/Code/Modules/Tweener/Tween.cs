/*
 * A single time-driven animation. Advance adds up time and passes apply the progress
 * elapsed/duration, completing once elapsed reaches duration. Complete applies progress 1 and
 * fires the callbacks only once. Kill ends the tween without doing either.
 */
using System;
using Nostromo.Code.Modules.Tweener.Abstractions;

namespace Nostromo.Code.Modules.Tweener
{
    internal class Tween : ITween
    {
        private readonly float duration;
        private readonly Action<float> apply; // Takes the progress, 0 to 1
        private Action onComplete;
        private float elapsed;

        internal Tween(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
        }

        internal bool IsOver { get; private set; }

        internal void Advance(float deltaTime)
        {
            if (IsOver) return;
            elapsed += deltaTime;
            // A duration of zero or less completes on the first Advance, so it never divides by
            // zero. For example, duration 2 after 0.5 s applies 0.25.
            if (elapsed >= duration) Complete();
            else apply(elapsed / duration);
        }

        public void Complete()
        {
            if (IsOver) return;
            IsOver = true;
            apply(1);
            onComplete?.Invoke();
        }

        public void Kill() => IsOver = true;

        public void OnComplete(Action callback) => onComplete += callback;
    }
}
