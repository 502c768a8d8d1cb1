/*
 * Links pointer enter and exit on a dispatcher to the hint manager: entering shows a hint for the
 * item model supplied by a component on a configured GameObject, and exiting closes it. Pointer
 * hooks are added only outside touch mode. The hint is also closed whenever any UI opens or
 * closes, and when the application loses focus or pauses. The hint manager is looked up through
 * Convergence on each call.
 */
using UnityEngine;
using com.rensavik.Unity.Converged;
using Nostromo.Code.Common.Interfaces.UI.Hints;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;
using Nostromo.Code.Common.MyInput;
using Nostromo.Code.Modules.UI.Management.Abstractions;
using Nostromo.Code.Common;

namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo
{
    internal class ItemInfoHintInvoker : ConvergedMonoBehaviour
    {
        [SerializeField] private PointerEventsDispatcher pointerEventsDispatcher;
        [SerializeField] private GameObject itemModelProviderGameObject;

        protected void Start()
        {
            if (!ApplicationConfig.IsTouchMode)
            {
                pointerEventsDispatcher.OnEnter.AddListener(ShowInfo);
                pointerEventsDispatcher.OnExit.AddListener(HideInfo);
            }

            // The UI event argument is ignored. Any open or close hides the hint.
            Convergence.Ask<IUiManager>().OnUiOpen += _ => HideInfo();
            Convergence.Ask<IUiManager>().OnUiClose += _ => HideInfo();
        }

        private void ShowInfo()
        {
            // The provider is looked up on every pointer enter rather than cached.
            var itemModelProvider = itemModelProviderGameObject.GetComponent<IItemModelProvider>();
            var hintManager = Convergence.Ask<IItemHintManager>();
            var model = itemModelProvider.GetItemModel();
            // Null models and models without a full data set show nothing.
            if (model != null && model.IsFullDataSet)
            {
                hintManager.ShowHint(model);
            }
        }

        private void HideInfo()
        {
            var hintManager = Convergence.Ask<IItemHintManager>();
            hintManager.CloseHint();
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            if (!hasFocus)
            {
                HideInfo();
            }
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                HideInfo();
            }
        }
    }
}
