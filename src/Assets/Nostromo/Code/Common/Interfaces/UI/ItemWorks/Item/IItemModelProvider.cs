/*
 * Gives access to an item model through one getter method.
 */
namespace Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item
{
    public interface IItemModelProvider
    {
        IItemModel GetItemModel();
    }
}
