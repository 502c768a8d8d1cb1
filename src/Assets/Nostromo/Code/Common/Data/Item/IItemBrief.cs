/*
 * Read-only link to an item: articule id, text, colour string.
 */
namespace Nostromo.Code.Common.Data.Item
{
    public interface IItemBrief
    {
        string ArticuleColor { get; }
        string Text { get; }
        long ArticuleId { get; }
    }
}
