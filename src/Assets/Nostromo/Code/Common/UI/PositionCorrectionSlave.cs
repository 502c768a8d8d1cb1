/*
 * Raises OnPositionUpdate each time Unity reports that this object's RectTransform dimensions
 * changed, so subscribers can react to resizes.
 */
using System;
using UnityEngine;

namespace Nostromo.Code.Common.UI
{
    internal class PositionCorrectionSlave : MonoBehaviour
    {
        internal event Action OnPositionUpdate;

        private void OnRectTransformDimensionsChange()
        {
            OnPositionUpdate?.Invoke();
        }
    }
}
