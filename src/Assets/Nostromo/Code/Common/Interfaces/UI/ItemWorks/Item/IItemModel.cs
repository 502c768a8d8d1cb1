/*
 * Gives UI code a read-only view of one item's data, implemented by ItemModel. Only IsGhost and
 * OverrideAmountText can be set through it. Sockets and Rune come as interface types, and CheckTag
 * and CloneCurrentShallow are its only methods.
 */
using System.Collections.Generic;
using Nostromo.Code.Common.Data.Item;
using Nostromo.Code.Common.EnumsAndConstants.Item;
using UnityEngine;

namespace Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item
{
    public interface IItemModel
    {
        long Id { get; }
        long ArticuleId { get; }
        long UserId { get; }
        string Title { get; }
        Color Color { get; }
        bool IsFullDataSet { get; }
        int Amount { get; }
        bool Tradeable { get; }
        bool IsRecipe { get; }
        int Race { get; }
        int LevelMinimum { get; }
        int LevelMaximum { get; }
        int DurabilityCurrent { get; }
        int DurabilityMaximum { get; }
        int CostCoins { get; }
        int CostPremiums { get; }
        int CostTeeth { get; }
        int CostCoinsWas { get; }
        int CostPremiumsWas { get; }
        int CostTeethWas { get; }
        int ExpirySeconds { get; }
        string ItemType { get; }
        string BaseSlotType { get; }
        string KitText { get; }
        long KitId { get; }
        string BnschrsText { get; }
        long BnschrsId { get; }
        string ArmbnschrsText { get; }
        string PropertiesText { get; }
        string BodyText { get; }
        string InShopText { get; }
        bool Destruction { get; }
        bool CanBeTrashed { get; }
        bool CanDropGift { get; }
        bool CanBeEquipped { get; }
        bool CanBeUnequipped { get; }
        int OnePurchaseAmountLimit { get; }
        int AllPurchasesAmountLimit { get; }
        int PurchasedAmountTowardsLimit { get; }
        ItemCooldown CooldownData { get; }
        List<ItemStat> StatsList { get; }
        List<ItemBrief> Recipes { get; }
        List<ItemBrief> Dismantlers { get; }
        ItemGiftInfo GiftInfo { get; }
        List<string> CustomActionsList { get; }
        List<string> ForbiddenReasonsList { get; }
        ItemRecipeInfo RecipeInfo { get; }
        /// <summary>
        /// Set on a CloneCurrentShallow copy, these change only the copy, because ItemModel clones
        /// field by field.
        /// </summary>
        bool IsGhost { get; set; }
        string OverrideAmountText { get; set; }
        /// <summary>
        /// A read-only sequence, backed in ItemModel by its List of ItemSocketModel.
        /// </summary>
        IEnumerable<IItemSocketModel> Sockets { get; }
        IItemRuneModel Rune { get; }
        bool CheckTag(ItemTags tag);
        /// <summary>
        /// Shallow: in ItemModel the copy shares its lists and nested objects with the original.
        /// </summary>
        IItemModel CloneCurrentShallow();
    }
}
