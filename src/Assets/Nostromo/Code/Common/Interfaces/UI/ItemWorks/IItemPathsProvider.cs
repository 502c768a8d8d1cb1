/*
 * Supplies the images and backgrounds directory paths, implemented by HostSettings.
 */
namespace Nostromo.Code.Common.Interfaces.UI.ItemWorks
{
    public interface IItemPathsProvider
    {
        string GetPathToImagesDirectory();
        string GetPathToBackgroundsDirectory();
    }
}
