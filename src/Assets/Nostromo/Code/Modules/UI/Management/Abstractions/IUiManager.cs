using System;
using UnityEngine;

namespace Nostromo.Code.Modules.UI.Management.Abstractions
{
    public interface IUiManager
    {
        event Action<Uis> OnUiOpen;
        event Action<Uis> OnUiClose;
        GameObject OpenArbitraryUi(Uis ui);
        void CloseUiInstancesByType(Uis ui);
    }
}
