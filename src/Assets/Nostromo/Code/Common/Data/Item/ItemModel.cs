/*
 * Holds one item's data as settable properties, read by UI code through the read-only IItemModel.
 * Costs come as three current amounts, each with a matching Was amount. Collections initialised
 * here start empty, while StatsList, Recipes, Dismantlers, CooldownData, GiftInfo and Rune start
 * null. Sockets and Rune are widened to interface types by explicit implementations.
 */
using System.Collections.Generic;
using Nostromo.Code.Common.EnumsAndConstants.Item;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;
using UnityEngine;

namespace Nostromo.Code.Common.Data.Item
{
    public class ItemModel : IItemModel
    {
        public long Id { get; set; }
        public long ArticuleId { get; set; }
        public long UserId { get; set; }
        public string Title { get; set; }
        public Color Color { get; set; }
        public bool IsFullDataSet { get; set; }
        public int Amount { get; set; }
        public bool Tradeable { get; set; }
        public bool IsRecipe { get; set; }
        public int Race { get; set; }
        public int LevelMinimum { get; set; }
        public int LevelMaximum { get; set; }
        public int DurabilityCurrent { get; set; }
        public int DurabilityMaximum { get; set; }
        public int CostCoins { get; set; }
        public int CostPremiums { get; set; }
        public int CostTeeth { get; set; }
        public int CostCoinsWas { get; set; }
        public int CostPremiumsWas { get; set; }
        public int CostTeethWas { get; set; }
        public int ExpirySeconds { get; set; }
        public string ItemType { get; set; }
        public string BaseSlotType { get; set; }
        public string KitText { get; set; }
        public long KitId { get; set; }
        public string BnschrsText { get; set; }
        public long BnschrsId { get; set; }
        public string ArmbnschrsText { get; set; }
        public string PropertiesText { get; set; }
        public string BodyText { get; set; }
        public string InShopText { get; set; }
        public bool Destruction { get; set; }
        public bool CanBeTrashed { get; set; }
        public bool CanDropGift { get; set; }
        public bool CanBeEquipped { get; set; }
        public bool CanBeUnequipped { get; set; }
        public int OnePurchaseAmountLimit { get; set; }
        public int AllPurchasesAmountLimit { get; set; }
        public int PurchasedAmountTowardsLimit { get; set; }
        public ItemCooldown CooldownData { get; set; }
        public List<ItemStat> StatsList { get; set; }
        public List<ItemBrief> Recipes { get; set; }
        public List<ItemBrief> Dismantlers { get; set; }
        public ItemGiftInfo GiftInfo { get; set; }
        /// <summary>
        /// Starts empty, so adding to or searching a fresh model needs no null check.
        /// </summary>
        public List<string> CustomActionsList { get; set; } = new List<string>();
        public List<string> ForbiddenReasonsList { get; set; } = new List<string>();
        /// <summary>
        /// Starts as an empty ItemRecipeInfo whose IngredientsList is itself empty.
        /// </summary>
        public ItemRecipeInfo RecipeInfo { get; set; } = new ItemRecipeInfo();
        public bool IsGhost { get; set; }
        public string OverrideAmountText { get; set; }
        public List<ItemTags> Tags { get; set; } = new List<ItemTags>();
        public List<ItemSocketModel> Sockets { get; set; } = new List<ItemSocketModel>();
        public ItemRuneModel Rune { get; set; }

        /// <summary>
        /// Exposes the concrete list only as IEnumerable&lt;IItemSocketModel&gt;, through
        /// IItemModel.
        /// </summary>
        IEnumerable<IItemSocketModel> IItemModel.Sockets => Sockets;
        IItemRuneModel IItemModel.Rune => Rune;

        /// <summary>
        /// A linear search of Tags, where a duplicate tag changes nothing.
        /// </summary>
        public bool CheckTag(ItemTags tag) => Tags.Contains(tag);

        /// <summary>
        /// MemberwiseClone copies each field, so the clone shares its lists, RecipeInfo, Rune and
        /// sockets with the original. Setting IsGhost or OverrideAmountText on the clone leaves the
        /// original untouched.
        /// </summary>
        public IItemModel CloneCurrentShallow() => (IItemModel)MemberwiseClone();
    }
}
