/*
 * Opens UI prefabs as children of this object and tracks every open instance with its Uis kind, in
 * opening order. It closes instances by kind and raises OnUiOpen and OnUiClose. On Escape, the
 * most recently opened instance is asked to close through its ICloseCallUiResponder components.
 * Update itself destroys nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.rensavik.Unity.Converged;
using Nostromo.Code.Common.Interfaces.UI;
using Nostromo.Code.Modules.UI.Management.Abstractions;
using UnityEngine;

namespace Nostromo.Code.Modules.UI.Management
{
    internal class UiManager : ConvergedMonoBehaviour, IUiManager
    {
        [SerializeField] private GameObject[] prefabs; // By the value of Uis

        private readonly List<(Uis type, GameObject instance)> openUis = new List<(Uis, GameObject)>();

        public event Action<Uis> OnUiOpen;
        public event Action<Uis> OnUiClose;

        public GameObject OpenArbitraryUi(Uis ui)
        {
            // prefabs needs an entry at the enum's integer. For example, ITEMWORKS_ITEMBLOCK uses
            // index 1.
            var instance = Instantiate(prefabs[(int)ui], transform);
            openUis.Add((ui, instance));
            OnUiOpen?.Invoke(ui);
            return instance;
        }

        public void CloseUiInstancesByType(Uis ui)
        {
            var closing = openUis.Where(openUi => openUi.type == ui).ToList();
            // No event fires when nothing of that kind is open. Otherwise a single OnUiClose fires
            // for all closed instances together.
            if (!closing.Any()) return;
            foreach (var openUi in closing)
            {
                openUis.Remove(openUi);
                Destroy(openUi.instance);
            }
            OnUiClose?.Invoke(ui);
        }

        private void Update()
        {
            // Only the last-opened instance is asked, so nested UIs close one per Escape press if
            // their responders close them.
            if (Input.GetKeyDown(KeyCode.Escape) && openUis.Any())
            {
                foreach (var responder in openUis.Last().instance.GetComponents<ICloseCallUiResponder>())
                {
                    responder.RespondToCloseCall();
                }
            }
        }
    }
}
