/*
 * Tags an item may carry; ItemModel.CheckTag tests its Tags for one.
 */
namespace Nostromo.Code.Common.EnumsAndConstants.Item
{
    public enum ItemTags
    {
        Custom,
        Tradeable,
        TemporaryTradable,
        Equipped
    }
}
