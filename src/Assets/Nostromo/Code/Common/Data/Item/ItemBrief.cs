/*
 * Settable IItemBrief; ItemModel lists these as Recipes and Dismantlers.
 */
namespace Nostromo.Code.Common.Data.Item
{
    public class ItemBrief : IItemBrief
    {
        public string ArticuleColor { get; set; }
        public string Text { get; set; }
        public long ArticuleId { get; set; }
    }
}
