namespace Nostromo.Code.Modules.UI.Management.Abstractions
{
    /// <summary>
    /// Names the UI kinds UiManager opens. Each value's integer also indexes UiManager's prefabs
    /// array.
    /// </summary>
    public enum Uis
    {
        ITEMWORKS_ITEMINFO,
        ITEMWORKS_ITEMBLOCK
    }
}
