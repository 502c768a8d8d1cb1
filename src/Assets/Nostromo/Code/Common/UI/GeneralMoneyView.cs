/*
 * Shows three currency counts in TextMeshPro fields. UpdateFromValues sets all three at once, and
 * each field is hidden while its count is zero or below.
 */
using Nostromo.Code.Common.Interfaces.UI;
using TMPro;
using UnityEngine;

namespace Nostromo.Code.Common.UI
{
    internal class GeneralMoneyView : MonoBehaviour, IGeneralMoneyView
    {
        [SerializeField] private TextMeshProUGUI coinsTextField;
        [SerializeField] private TextMeshProUGUI premiumsTextField;
        [SerializeField] private TextMeshProUGUI teethTextField;

        public void UpdateFromValues(int coins, int premiums, int teeth)
        {
            Show(coinsTextField, coins);
            Show(premiumsTextField, premiums);
            Show(teethTextField, teeth);
        }

        private static void Show(TextMeshProUGUI textField, int value)
        {
            textField.text = value.ToString();
            // The text is written even when the field is being hidden. For example, 0 teeth leaves
            // "0" in a deactivated field.
            textField.gameObject.SetActive(value > 0);
        }
    }
}
