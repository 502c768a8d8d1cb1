/*
 * Subclasses Unity's ScrollRect without adding or overriding anything, so it behaves as its base
 * does.
 */
using UnityEngine.UI;

namespace Nostromo.Code.Common.UI.MyUnityUI
{
    internal class MyScrollRect : ScrollRect
    {
    }
}
