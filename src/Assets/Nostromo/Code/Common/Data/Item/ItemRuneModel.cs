using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;

namespace Nostromo.Code.Common.Data.Item
{
    // A rune is shown like a socket, linked by its own articule.
    public class ItemRuneModel : ItemSocketModel, IItemRuneModel
    {
        public long ArticuleId { get; set; }
    }
}
