using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;

namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo.Abstractions
{
    public interface IItemInfoUI
    {
        /// <summary>
        /// ItemInfoUIInvoker only launches models whose IsFullDataSet is true.
        /// </summary>
        void Launch(IItemModel itemModel);
        void Close();
    }
}
