using System;

namespace Nostromo.Code.Modules.Tweener.Abstractions
{
    /// <summary>
    /// Handle returned by ITweener calls; it can be completed, killed or given a completion
    /// callback.
    /// </summary>
    public interface ITween
    {
        void Complete();
        void Kill();
        void OnComplete(Action callback);
    }
}
