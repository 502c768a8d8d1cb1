/*
 * Shows one stat row whose text fields act as templates. The first SetTexts or SetImprovement call
 * stores the field's serialized text as a format, and that call and every later one fill
 * placeholders from the stored format, so the placeholders survive after the text is overwritten.
 * The improvement block appears only for a positive integer value and switches on grade images by
 * index. The button raises OnTrigger, and its root is shown only for a nonzero ability id.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo
{
	// ReSharper disable once InconsistentNaming
	internal class ItemInfoStatView : MonoBehaviour
	{
		[SerializeField] private GameObject background;
		[SerializeField] private TextMeshProUGUI textField;
		[SerializeField] private GameObject improvementRoot;
		[SerializeField] private TextMeshProUGUI improvementValueField;
		[SerializeField] private Button button;
		[SerializeField] private GameObject buttonRoot;
		[SerializeField] private List<GameObject> imageObjectsByGrade;
        
		/// <summary>
		/// Captured on the first positive improvement; holds the "%1" placeholder.
		/// </summary>
		private string improvementValueFormat;
		/// <summary>
		/// Captured on the first SetTexts; holds the "%LABEL%" and "%VALUE%" placeholders.
		/// </summary>
		private string textFormat;

		internal event Action OnTrigger;

        private void Start()
        {
	        button.onClick.AddListener(() => OnTrigger?.Invoke());
		}

        internal void SetBackgroundVisibility(bool visible)
		{
            background.SetActive(visible);
		}

        internal void SetTexts(string labelText, string valueText)
        {
            if (textFormat == null) textFormat = textField.text;
            // With a template "%LABEL%: %VALUE%", the call ("Armor", "12") yields "Armor: 12".
            textField.text = textFormat.Replace("%LABEL%", labelText).Replace("%VALUE%", valueText);
        }

        internal void SetImprovement(List<int> improvementPicturesListing, string valueString)
        {
            // "5" shows the block; "0", "-3", "abc", empty or whitespace hide it.
            if (!string.IsNullOrWhiteSpace(valueString) && int.TryParse(valueString, out var value) && value > 0)
            {
                improvementRoot.SetActive(true);
                if (improvementValueFormat == null) improvementValueFormat = improvementValueField.text;
                // Every grade image is switched off first so grades from an earlier call do not
                // stay lit.
                imageObjectsByGrade.ForEach(imageObject =>
				{
					if (imageObject != null) imageObject.SetActive(false);
				});
                // Entries are indices into imageObjectsByGrade: [0, 2] turns on the first and
                // third images.
                improvementPicturesListing.ForEach(i => imageObjectsByGrade[i].SetActive(true));
                // Inserts the original string rather than the parsed number, so "07" stays "07".
                improvementValueField.text = improvementValueFormat.Replace("%1", valueString);
		   	}
			else improvementRoot.SetActive(false);
        }

        internal void SetAbilityId(long abilityId)
		{
			buttonRoot.SetActive(abilityId != 0); 
		}
	}
}
