/*
 * Shows one socket model in the item info panel, following the same SetModel flow as the rune
 * view: unsubscribe from the old model, store the new one, redraw images, label, expiration and
 * button, then subscribe to texture changes. Here OnTrigger carries no argument, subscriptions are
 * removed only on destroy, and the label turns bold when IncArtId is nonzero. An isDestroyed flag
 * makes every redraw method return early once the object is gone.
 */
using System;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;
using Nostromo.Code.Modules.Localization.LocalizationService.Abstractions;
using com.rensavik.Unity.Converged;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo
{
	// ReSharper disable once InconsistentNaming
	internal class ItemInfoSocketView : ConvergedMonoBehaviour
	{
		[SerializeField] private RawImage frontImage;
        [SerializeField] private RawImage backImage;
        [SerializeField] private TextMeshProUGUI label;
		[SerializeField] private TextMeshProUGUI expiration;
		[SerializeField] private GameObject expirationRoot;
		[SerializeField] private GameObject buttonRoot;
		[SerializeField] private Button button;

		private IItemSocketModel model;
		/// <summary>
		/// Set in OnDestroy so texture events that still reach this view afterwards stop before
		/// touching its destroyed components.
		/// </summary>
		private bool isDestroyed;
        
		internal event Action OnTrigger;

        protected override void Awake()
        {
	        base.Awake();
	        
	        button.onClick.AddListener(() => OnTrigger?.Invoke());
        }

        protected override void OnDestroy()
        {
	        base.OnDestroy();

	        // Raised before unsubscribing, so a handler that runs during teardown already sees the
	        // view as destroyed.
	        isDestroyed = true;
	        if (model != null)
		        UnsubscribeFromModel();
        }

        /// <summary>
        /// Has no null check of its own; both callers test model first.
        /// </summary>
        private void UnsubscribeFromModel()
        {
	        model.OnFrontTextureChange -= UpdateFrontImage;
	        model.OnBackTextureChange -= UpdateBackImage;
        }

        internal void SetModel(IItemSocketModel socketModel)
		{
			// Without this, the old model's events would keep calling handlers that now read the
			// new model.
			if (model != null) UnsubscribeFromModel();
            model = socketModel;
            UpdateBackImage();
            UpdateFrontImage();
            UpdateLabel();
            UpdateExpiration();
            UpdateButton();
            model.OnFrontTextureChange += UpdateFrontImage;
            model.OnBackTextureChange += UpdateBackImage;
        }
        
        private void UpdateButton()
        {
	        buttonRoot.SetActive(model.IncArtId != 0); 
        }

		private void UpdateBackImage()
		{
			// Unity's overloaded equality makes a destroyed RawImage compare equal to null, so
			// this also catches images destroyed separately from the view.
			if (isDestroyed || backImage == null) return;
			
			if (model.BackTexture != null)
            {
                backImage.texture = model.BackTexture;
                backImage.enabled = true;
            }
            else backImage.enabled = false;
        }

        private void UpdateFrontImage()
        {
	        if (isDestroyed || frontImage == null) return;
	        
			if (model.FrontTexture != null)
			{
                frontImage.texture = model.FrontTexture;
                frontImage.enabled = true;
			}
            else frontImage.enabled = false;
		}

        private void UpdateLabel()
        {
	        if (isDestroyed || label == null) return;
	        // Uses the same nonzero IncArtId rule as UpdateButton, so a bold label goes with a
	        // visible button.
	        label.fontStyle = model.IncArtId == 0 ? FontStyles.Normal : FontStyles.Bold;
	        label.text = model.LabelText;
        }

        private void UpdateExpiration()
        {
	        if (isDestroyed || expiration == null) return;
	        // ExpiresIn is seconds; for example 90 becomes a TimeSpan of 1 minute 30 seconds
	        // before localization, and zero or negative hides the row.
	        if (model.ExpiresIn > 0)
	        {
		        var timeSpan = TimeSpan.FromSeconds(model.ExpiresIn);
		        expirationRoot.SetActive(true);
		        expiration.text = Convergence.Ask<ILocalizationService>().LocalizeTimeSpanToTwoComponentsAbbreviated(timeSpan);
			}
			else expirationRoot.SetActive(false);
        }
	}
}
