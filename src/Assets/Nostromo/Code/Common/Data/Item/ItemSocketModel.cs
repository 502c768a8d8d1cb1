/*
 * Socket data whose two textures can be set after creation. Each texture setter stores the value
 * first and then raises its own event, so a listener reading the texture inside the handler sees
 * the new one.
 */
using System;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;
using UnityEngine;

namespace Nostromo.Code.Common.Data.Item
{
    public class ItemSocketModel : IItemSocketModel
    {
        private Texture2D frontTexture;
        private Texture2D backTexture;

        public event Action OnFrontTextureChange;
        public event Action OnBackTextureChange;

        public long IncArtId { get; set; }
        public string FrontImageName { get; set; }
        public string BackImageName { get; set; }
        public string LabelText { get; set; }
        public int ExpiresIn { get; set; }

        public Texture2D FrontTexture
        {
            get => frontTexture;
            set
            {
                frontTexture = value;
                // Raised on every assignment, including null or an unchanged texture; with no
                // subscribers nothing happens.
                OnFrontTextureChange?.Invoke();
            }
        }

        public Texture2D BackTexture
        {
            get => backTexture;
            set
            {
                backTexture = value;
                OnBackTextureChange?.Invoke();
            }
        }
    }
}
