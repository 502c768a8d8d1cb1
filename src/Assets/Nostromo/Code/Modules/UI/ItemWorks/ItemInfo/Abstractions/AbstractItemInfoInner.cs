using System.Collections.Generic;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;
using UnityEngine;

namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo.Abstractions
{
    public abstract class AbstractItemInfoInner : MonoBehaviour
    {
        /// <summary>
        /// previousItemModels is the back-navigation history; ItemInfoInner replaces null with an
        /// empty list.
        /// </summary>
        public abstract void Run(IItemModel itemModel, List<IItemModel> previousItemModels, ItemInfoModes itemInfoMode);
    }
}
