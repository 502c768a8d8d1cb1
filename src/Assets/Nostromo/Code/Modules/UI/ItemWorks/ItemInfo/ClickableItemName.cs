/*
 * Shows an item brief's text in the brief's own HTML color string and forwards clicks on its
 * button to the OnTrigger event.
 */
using Nostromo.Code.Common.Data.Item;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.Events;

namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo
{
    internal class ClickableItemName : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI textField;
        [SerializeField] private Button button;

        internal event Action OnTrigger;

        public void Setup(IItemBrief itemBrief)
        {
            ColorUtility.TryParseHtmlString(itemBrief.ArticuleColor, out var color);
            textField.color = color;
            textField.text = itemBrief.Text;
            // The lambda reads OnTrigger at click time, so handlers subscribed after Setup still
            // receive clicks.
            button.onClick.AddListener(() => OnTrigger?.Invoke());
        }
    }
}
