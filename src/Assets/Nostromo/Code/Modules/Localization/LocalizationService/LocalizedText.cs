/*
 * At Start, treats the text already in its TextMeshPro field as a key and replaces it with the
 * localization. It then calls OnLocalizationDone on the ILocalizationDoneResponder components of
 * the same GameObject. Later text changes are not localized.
 */
using com.rensavik.Unity.Converged;
using Nostromo.Code.Modules.Localization.LocalizationService.Abstractions;
using TMPro;
using UnityEngine;

namespace Nostromo.Code.Modules.Localization.LocalizationService
{
    internal class LocalizedText : ConvergedMonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI textField;

        private void Start()
        {
            textField.text = Convergence.Ask<ILocalizationService>().LocalizeText(textField.text);
            foreach (var responder in GetComponents<ILocalizationDoneResponder>())
            {
                responder.OnLocalizationDone();
            }
        }
    }
}
