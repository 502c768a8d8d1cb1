/*
 * Fetches an item model from a component on a configured GameObject and, when the model is
 * complete, asks Convergence for the item info UI and launches it with that model.
 */
using com.rensavik.Unity.Converged;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;
using Nostromo.Code.Modules.UI.ItemWorks.ItemInfo.Abstractions;
using UnityEngine;

namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo {

	internal class ItemInfoUIInvoker : ConvergedMonoBehaviour {

		[SerializeField]
		private GameObject itemModelProviderGameObject;

		private IItemModelProvider itemModelProvider;

		protected void Start() {
			// The provider is resolved in Start, so ShowInfo called before Start would find it
			// null.
			itemModelProvider = itemModelProviderGameObject.GetComponent<IItemModelProvider>();
		}

		public void ShowInfo() {
			IItemModel itemModel = itemModelProvider.GetItemModel();
			// Null or partially loaded models are ignored silently, so no info UI opens for them.
			if (itemModel != null && itemModel.IsFullDataSet) {
				Convergence.Ask<IItemInfoUI>().Launch(itemModel);
			}
		}

	}
}
