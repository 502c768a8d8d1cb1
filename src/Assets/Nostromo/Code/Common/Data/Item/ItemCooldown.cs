/*
 * An item's cooldown as three strings: title, value, description.
 */
namespace Nostromo.Code.Common.Data.Item
{
    public class ItemCooldown
    {
        public string Title { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
    }
}
