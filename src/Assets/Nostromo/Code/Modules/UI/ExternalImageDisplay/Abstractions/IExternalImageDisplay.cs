namespace Nostromo.Code.Modules.UI.ExternalImageDisplay.Abstractions
{
    public interface IExternalImageDisplay
    {
        /// <summary>
        /// ItemInfoInner passes the url from avatar links in the item body text.
        /// </summary>
        void ShowImage(string url);
    }
}
