/*
 * Scrolls the item info view to its top when the inner component reports done, and again on each
 * position update from the correction component. The done path hides the canvas for one frame so
 * layout settles first, while a flag blocks update-driven snaps during that frame.
 */
using System.Collections;
using UnityEngine;

namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo {

	internal class ItemInfoUIPositioning : MonoBehaviour {
		[SerializeField]
		private ItemInfoUIBindings bindings;

		private bool isPositioningUnderway;

		private Vector3 offset;

		private void Start() {
			bindings.Inner.OnDone += PositionItemInfo;
			bindings.PositionCorrectionSlave.OnPositionUpdate += () => {
				// !this uses Unity's destroyed-object check, so events arriving after destruction
				// do nothing.
				if (!this || isPositioningUnderway) {
					return;
				}
				ActuallyPosition();
			};
		}

		private void PositionItemInfo() {
			StartCoroutine(Position());
		}

		private IEnumerator Position() {
			isPositioningUnderway = true;
			bindings.CanvasGroup.alpha = 0; // Prevent visibility until fully processed
			yield return null; // Wait for the layout recalculation to finish before snapping anything to it.

			ActuallyPosition();

			bindings.CanvasGroup.alpha = 1;
			isPositioningUnderway = false;
		}

		private void ActuallyPosition() {
			// In ScrollRect's normalized range, 1 is the top and 0 the bottom.
			bindings.ScrollRect.verticalNormalizedPosition = 1;
		}

	}
}
