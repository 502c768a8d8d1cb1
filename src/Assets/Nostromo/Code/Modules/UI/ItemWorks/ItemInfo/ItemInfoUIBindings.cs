/*
 * Holds the item info UI's serialized references to the scroll rect, inner content, canvas group
 * and position correction component, and exposes them as read-only properties so other code can
 * reach them without reassigning them.
 */
using Nostromo.Code.Common.UI;
using Nostromo.Code.Common.UI.MyUnityUI;
using UnityEngine;

namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo
{
	// ReSharper disable once InconsistentNaming
	internal class ItemInfoUIBindings : MonoBehaviour
	{
		[SerializeField] private MyScrollRect scrollRect;
		[SerializeField] private ItemInfoInner inner;
        [SerializeField] private CanvasGroup canvasGroup;
        [SerializeField] private PositionCorrectionSlave positionCorrectionSlave;

		internal MyScrollRect ScrollRect => scrollRect;
		internal ItemInfoInner Inner => inner;
        internal CanvasGroup CanvasGroup => canvasGroup;
        internal PositionCorrectionSlave PositionCorrectionSlave => positionCorrectionSlave;
	}
}
