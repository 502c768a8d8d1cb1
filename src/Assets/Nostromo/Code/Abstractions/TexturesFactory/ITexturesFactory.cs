/*
 * Loads a texture from a URL and hands it to a callback.
 */
using System;
using UnityEngine;

namespace Nostromo.Code.Abstractions.TexturesFactory
{
    public interface ITexturesFactory
    {
        void GetRemoteTextureAsync(string url, Action<Texture2D> callback);
    }
}
