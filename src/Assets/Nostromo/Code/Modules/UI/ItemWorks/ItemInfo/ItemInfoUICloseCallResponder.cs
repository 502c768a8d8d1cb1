/*
 * Responds to a close call by asking Convergence for the IItemInfoUI service and closing it; it
 * keeps no state.
 */
using Nostromo.Code.Common.Interfaces.UI;
using Nostromo.Code.Modules.UI.ItemWorks.ItemInfo.Abstractions;
using com.rensavik.Unity.Converged;

namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo
{
	internal class ItemInfoUICloseCallResponder : ConvergedMonoBehaviour, ICloseCallUiResponder
	{
		public void RespondToCloseCall()
		{
			Convergence.Ask<IItemInfoUI>().Close();
		}
	}
}
