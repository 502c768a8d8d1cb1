/*
 * Opens the item info UI through the UI manager and hands the item model, a list of previously
 * shown models and normal mode to the inner component. The one-argument Launch passes an empty
 * list. Close shuts both the info and item block instances.
 */
using System.Collections.Generic;
using com.rensavik.Unity.Converged;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;
using Nostromo.Code.Modules.UI.ItemWorks.ItemInfo.Abstractions;
using Nostromo.Code.Modules.UI.Management.Abstractions;

namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo {

	internal class ItemInfoUILauncher : ConvergedMonoBehaviour, IItemInfoUI {

		private ItemInfoUIBindings bindings;
		private ItemInfoInner inner;

		private IItemModel itemModel;

		private IUiManager uiManager;

		public void Launch(IItemModel itemModel) {
			Launch(itemModel, new List<IItemModel>());
		}

		public void Launch(IItemModel itemModel, List<IItemModel> previousItemModels) {
			this.itemModel = itemModel;
			// The manager is fetched only here, so Close depends on Launch having run at least
			// once.
			uiManager = Convergence.Ask<IUiManager>();
			OpenItemInfo(previousItemModels);
		}

		public void Close() {
			uiManager.CloseUiInstancesByType(Uis.ITEMWORKS_ITEMINFO);
			uiManager.CloseUiInstancesByType(Uis.ITEMWORKS_ITEMBLOCK);
		}

		private void OpenItemInfo(List<IItemModel> previousItemModels) {
			// Closing existing info instances first keeps at most one open before a new one is
			// created.
			uiManager.CloseUiInstancesByType(Uis.ITEMWORKS_ITEMINFO);
			bindings = uiManager.OpenArbitraryUi(Uis.ITEMWORKS_ITEMINFO).GetComponent<ItemInfoUIBindings>();
			inner = bindings.Inner;

			inner.Run(itemModel, previousItemModels, ItemInfoModes.NORMAL);
		}

	}
}
