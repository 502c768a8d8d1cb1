/*
 * A clickable ingredient row whose text is built from a template that the text field itself holds.
 * The template is captured when localization reports done. Until then, Setup only stores its
 * arguments in a Pending object, which is replayed once localization finishes.
 */
using System;
using Nostromo.Code.Modules.Localization.LocalizationService.Abstractions;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo
{
    internal class ItemInfoIngredientView : MonoBehaviour, ILocalizationDoneResponder
    {
        [SerializeField] private GameObject background;
        [SerializeField] private TextMeshProUGUI textField;
        [SerializeField] private Button button;
        
        /// <summary>
        /// Template read from the text field, expected to hold %COLOR%, %TITLE% and %VAL% markers.
        /// </summary>
        private string textFormat;

        private bool isLocalizationDone;
        
        /// <summary>
        /// Holds only the latest early Setup call. A later call replaces an earlier one.
        /// </summary>
        private Pending pending;

        internal event Action OnTrigger;
 
        internal void SetBackgroundVisibility(bool visible)
        {
            background.SetActive(visible);
        }

        private void Start()
        {
            button.onClick.AddListener(
                () => OnTrigger?.Invoke()
            );

            
        }

        public void OnLocalizationDone()
        {
            isLocalizationDone = true;

            // Read after localization so the template is localized. Setup has not written to the
            // field yet, because it returns early until the flag above is set.
            textFormat = textField.text;
            
            if (pending != null)
            {
                Setup(pending.ColorString, pending.LabelText, pending.ValueText);
            }
        }

        internal void Setup(string colorString, string labelText, string valueText)
        {
            if (!isLocalizationDone)
            {
                pending = new Pending
                          {
                              ColorString = colorString,
                              LabelText = labelText,
                              ValueText = valueText
                          };
                
                return;
            }
            
            // With a template such as "%TITLE%: <color=%COLOR%>%VAL%" and the arguments "#FF0000",
            // "Iron" and "3", this gives "Iron: <color=#FF0000>3".
            textField.text = textFormat
                .Replace("%COLOR%", colorString)
                .Replace("%TITLE%", labelText)
                .Replace("%VAL%", valueText)
                ;
        }

        private class Pending
        {
            internal string ColorString;
            internal string LabelText;
            internal string ValueText;
        }
    }
}
