/*
 * A recipe's product, given as title, colour, Cnt and articule id, together with an ingredient
 * list that starts empty rather than null.
 */
using System.Collections.Generic;

namespace Nostromo.Code.Common.Data.Item
{
    public class ItemRecipeInfo
    {
        public string ProdTitle { get; set; }
        public string ProdColor { get; set; }
        public string ProdCnt { get; set; }
        public long ProdArticuleId { get; set; }
        public List<ItemIngredient> IngredientsList { get; set; } = new List<ItemIngredient>();
    }
}
