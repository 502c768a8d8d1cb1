// Stand-ins for the game's other modules, which would outgrow their one caller here: each prints what it
// would show.
using System;
using com.rensavik.Unity.Converged;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;
using Nostromo.Code.Common.Interfaces.UI.MessageDisplay;
using Nostromo.Code.Modules.UI.AbilobuffInfo.Abstractions;
using Nostromo.Code.Modules.UI.ExternalImageDisplay.Abstractions;

namespace Nostromo.Stubs
{
    internal class MessageDisplay : ConvergedMonoBehaviour, IMessageDisplay
    {
        public void ShowMessage(string message) => Console.WriteLine("message: " + message);
    }

    internal class AbilobuffInfo : ConvergedMonoBehaviour, IAbilobuffInfo
    {
        public void ShowAbilityInfo(long abilityId) => Console.WriteLine("ability info: " + abilityId);
    }

    internal class ExternalImageDisplay : ConvergedMonoBehaviour, IExternalImageDisplay
    {
        public void ShowImage(string url) => Console.WriteLine("image shown: " + url);
    }

    internal class ItemCustomActions : ConvergedMonoBehaviour, IItemCustomActions
    {
        public void ShowCustomActionsForItem(IItemModel itemModel)
        {
            Console.WriteLine($"actions for {itemModel.Title}: " + string.Join(", ", itemModel.CustomActionsList));
        }
    }
}
