/*
 * One recipe ingredient: colour, text, Cnt as a string, articule id.
 */
namespace Nostromo.Code.Common.Data.Item
{
    public class ItemIngredient
    {
        public string Color { get; set; }
        public string Text { get; set; }
        public string Cnt { get; set; }
        public long ArticuleId { get; set; }
    }
}
