/*
 * Socket data whose textures may be set after creation. The two events let a view redraw whenever
 * FrontTexture or BackTexture is assigned.
 */
using System;
using UnityEngine;

namespace Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item
{
    public interface IItemSocketModel
    {
        long IncArtId { get; }
        Texture2D FrontTexture { get; set; }
        Texture2D BackTexture { get; set; }
        string FrontImageName { get; }
        string BackImageName { get; }
        string LabelText { get; }
        int ExpiresIn { get; }
        event Action OnFrontTextureChange;
        event Action OnBackTextureChange;
    }
}
