namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo.Abstractions
{
    /// <summary>
    /// Only NORMAL lets ItemInfoInner show the item actions button; USE always hides it.
    /// </summary>
    public enum ItemInfoModes
    {
        USE,
        NORMAL
    }
}
