/*
 * Shows a hint for an item model, and closes the hint.
 */
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;

namespace Nostromo.Code.Common.Interfaces.UI.Hints
{
    public interface IItemHintManager
    {
        void ShowHint(IItemModel model);
        void CloseHint();
    }
}
