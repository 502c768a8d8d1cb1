namespace Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item
{
    // A rune is shown like a socket, linked by its own articule.
    public interface IItemRuneModel : IItemSocketModel
    {
        long ArticuleId { get; }
    }
}
