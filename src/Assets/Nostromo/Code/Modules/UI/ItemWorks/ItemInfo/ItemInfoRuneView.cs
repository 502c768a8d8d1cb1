/*
 * Shows one rune model in the item info panel. SetModel drops the texture subscriptions on any
 * previous model, stores the new one, redraws both images, the label, the expiration row and the
 * button, and only then subscribes to the model's texture change events so that later texture
 * changes redraw the images. The button raises OnTrigger with whatever model is current at click
 * time. Disabling the view removes those subscriptions.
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
	internal class ItemInfoRuneView : ConvergedMonoBehaviour
	{
		[SerializeField] private RawImage frontImage;
        [SerializeField] private RawImage backImage;
        [SerializeField] private TextMeshProUGUI label;
		[SerializeField] private TextMeshProUGUI expiration;
		[SerializeField] private GameObject expirationRoot;
		[SerializeField] private GameObject buttonRoot;
		[SerializeField] private Button button;

		/// <summary>
		/// The rune currently shown; null until the first SetModel, and the source of both texture
		/// events this view listens to.
		/// </summary>
		private IItemRuneModel model;
        
		public event Action<IItemRuneModel> OnTrigger;

        protected override void Awake()
        {
	        base.Awake();
	        
	        // The lambda reads the field when clicked, so it reports the latest model passed to
	        // SetModel, or null if none was set yet.
	        button.onClick.AddListener(() => OnTrigger?.Invoke(model));
        }

        private void OnDisable()
        {
	        UnsubscribeFromModel();
        }

        internal void SetModel(IItemRuneModel runeModel)
		{
            // The handlers read the model field, so if they were left on the old model its texture
            // events would redraw this view with the new model's textures.
            UnsubscribeFromModel();
            model = runeModel;
            UpdateBackImage();
            UpdateFrontImage();
            UpdateLabel();
            UpdateExpiration();
            UpdateButton();
            // Subscribing after the initial redraw means the view is complete before any event
            // handler runs, and the unsubscribe above keeps repeated calls from stacking handlers.
            model.OnFrontTextureChange += UpdateFrontImage;
            model.OnBackTextureChange += UpdateBackImage;
        }

        private void UnsubscribeFromModel()
        {
	        // Guards the case where the view is disabled before any model was assigned.
	        if (model == null) return;
	        
	        model.OnFrontTextureChange -= UpdateFrontImage;
            model.OnBackTextureChange -= UpdateBackImage;
        }
        
        private void UpdateButton()
        {
	        // The button is shown only for a nonzero ArticuleId.
	        buttonRoot.SetActive(model.ArticuleId != 0); 
        }

		private void UpdateBackImage()
        {
			// A missing texture hides the RawImage instead of drawing an empty rectangle.
			if (model.BackTexture != null)
            {
                backImage.texture = model.BackTexture;
                backImage.enabled = true;
            }
            else backImage.enabled = false;
        }

        private void UpdateFrontImage()
        {
			if (model.FrontTexture != null)
			{
                frontImage.texture = model.FrontTexture;
                frontImage.enabled = true;
			}
            else frontImage.enabled = false;
		}

        private void UpdateLabel()
        {
	        label.text = model.LabelText;
        }

        private void UpdateExpiration()
        {
	        // ExpiresIn is read as seconds: 5400 becomes a TimeSpan of 1 hour 30 minutes, which
	        // the localization service formats; zero or negative hides the whole row.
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
