/*
 * Copies text to the system clipboard when the Button on the same object is clicked.
 */
using System;
using Nostromo.Code.Common.Interfaces.CopyToClipboardWorkaround;
using UnityEngine;
using UnityEngine.UI;

namespace Nostromo.Code.Common.CopyToClipboardWorkaround
{
    internal class CopyToClipboardButton : MonoBehaviour, ICopyToClipboardButtonWorkaround
    {
        private Func<string> textProvider;

        private void Awake()
        {
            // The provider is read at click time, so Setup may come after Awake; a Button must
            // already be on this object when it wakes.
            GetComponent<Button>().onClick.AddListener(() => GUIUtility.systemCopyBuffer = textProvider());
        }

        public void Setup(Func<string> textProvider) => this.textProvider = textProvider;
    }
}
