/*
 * Hands a clipboard button the function whose result it copies.
 */
using System;

namespace Nostromo.Code.Common.Interfaces.CopyToClipboardWorkaround
{
    public interface ICopyToClipboardButtonWorkaround
    {
        void Setup(Func<string> textProvider);
    }
}
