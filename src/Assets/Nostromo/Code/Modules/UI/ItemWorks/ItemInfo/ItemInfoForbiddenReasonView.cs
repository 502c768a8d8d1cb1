/*
 * Holds one text field and lets callers replace its contents with a reason string.
 */
using UnityEngine;
using TMPro;

namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo
{
    internal class ItemInfoForbiddenReasonView : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI reasonTextField;

        internal void SetText(string text)
        {
            reasonTextField.text = text;
        }
    }
}
