/*
 * Displays an item model. Assigning Model stores it, shows the override amount text or else the
 * amount, and toggles the ghost mark. GetItemModel returns the last assigned model, which is null
 * before any assignment.
 */
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;
using TMPro;
using UnityEngine;

namespace Nostromo.Code.Modules.UI.ItemWorks.Item
{
    internal class ItemView : MonoBehaviour, IItem, IItemModelProvider
    {
        [SerializeField] private TextMeshProUGUI amountTextField;
        [SerializeField] private GameObject ghostMark;

        private IItemModel model;

        public IItemModel Model
        {
            set
            {
                model = value;
                amountTextField.text = model.OverrideAmountText ?? model.Amount.ToString();
                ghostMark.SetActive(model.IsGhost);
            }
        }

        public IItemModel GetItemModel() => model;
    }
}
