/*
 * Fetches item models for articule ids and delivers the list through a callback, so callers act
 * inside it, as Game.PutInSlot does.
 */
using System;
using System.Collections.Generic;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;

namespace Nostromo.Code.Common.Interfaces.UI.ItemWorks
{
    public interface IItemsInfoProvider
    {
        void FetchItemModelsForItemArticuleIds(long[] articuleIds, Action<List<IItemModel>> callback);
    }
}
