/*
 * Shows the custom actions available for a given item model.
 */
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;

namespace Nostromo.Code.Common.Interfaces.UI.ItemWorks
{
    public interface IItemCustomActions
    {
        void ShowCustomActionsForItem(IItemModel itemModel);
    }
}
