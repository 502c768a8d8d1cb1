/*
 * Accepts an item model to show; it has a setter only.
 */
namespace Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item
{
    public interface IItem
    {
        IItemModel Model { set; }
    }
}
