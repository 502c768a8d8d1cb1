/*
 * Returns three serialized strings unchanged as the main host URL and the images and backgrounds
 * directories. Any trailing slash must therefore be stored in the value itself, as Scene does when
 * it sets these fields by reflection.
 */
using com.rensavik.Unity.Converged;
using Nostromo.Code.Common.Interfaces;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks;
using UnityEngine;

namespace Nostromo.Code.Common
{
    internal class HostSettings : ConvergedMonoBehaviour, IMainHostNameProvider, IItemPathsProvider
    {
        [SerializeField] private string mainHostUrl;
        [SerializeField] private string imagesDirectory;
        [SerializeField] private string backgroundsDirectory;

        public string GetMainHostUrl() => mainHostUrl;
        public string GetPathToImagesDirectory() => imagesDirectory;
        public string GetPathToBackgroundsDirectory() => backgroundsDirectory;
    }
}
