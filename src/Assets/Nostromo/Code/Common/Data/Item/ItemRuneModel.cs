/*
 * A socket model that also carries an articule id, as IItemRuneModel.
 */
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;

namespace Nostromo.Code.Common.Data.Item
{
    public class ItemRuneModel : ItemSocketModel, IItemRuneModel
    {
        public long ArticuleId { get; set; }
    }
}
