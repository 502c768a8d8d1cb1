/*
 * Shows an item info panel as a hint that follows the cursor. ShowHint closes any open hint, then
 * after a 0.25 second delay runs the panel on a copy of the model, fades it in and starts tracking
 * the mouse. CloseHint cancels a pending delay or fade-in and fades out, clearing the panel only
 * once that fade finishes. The tweener is fetched in HandleAllReady, so both methods need that
 * call to have happened first.
 */
using com.rensavik.Unity.Converged;
using Nostromo.Code.Common.Interfaces;
using Nostromo.Code.Common.Interfaces.UI.Hints;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;
using Nostromo.Code.Modules.Tweener.Abstractions;
using System.Collections;
using System.Collections.Generic;
using Nostromo.Code.Modules.UI.ItemWorks.ItemInfo.Abstractions;
using UnityEngine;
using UnityEngine.UI;

namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo
{
    internal class ItemInfoHint : ConvergedMonoBehaviour, IItemHintManager, IAllReadyHandler

    {
        [SerializeField] private ItemInfoInner itemInfo;
        [SerializeField] private GameObject itemInfoRoot;
        [SerializeField] private RectTransform itemInfoRectTransform;
        [SerializeField] private CanvasGroup canvasGroup;

        private ITweener tweener;

        private ITween fadeInTween;
        private ITween fadeOutTween;
        private ITween fadeInWait;
        /// <summary>
        /// True from the moment ShowHint is called, even before the delayed call fires, so
        /// CloseHint during the wait still cancels it.
        /// </summary>
        private bool isOn;

        /// <summary>
        /// Set only when the delayed call actually ran the panel, so the fade-out clears content
        /// only if there is some.
        /// </summary>
        private bool isItemInfoRunning;

        protected override void Awake()
        {
            base.Awake();
            // Kept hidden until the delayed call in ShowHint activates it.
            itemInfoRoot.SetActive(false);
        }

        public void HandleAllReady()
        {
            tweener = Convergence.Ask<ITweener>();
        }

        public void ShowHint(IItemModel model)
        {
            if (isOn)
            {
                CloseHint();
            }

            // IsGhost is changed on the clone, not on the model passed in.
            model = model.CloneCurrentShallow();
            model.IsGhost = false;
            fadeInWait = tweener.DelayedCall(0.25f, () =>
            {
                // A fade-out left from the previous hint is finished and dropped before the new
                // panel fades in, so two tweens do not drive the alpha at once.
                fadeOutTween?.Complete();
                fadeOutTween = null;

                itemInfo.Run(model, new List<IItemModel>(), ItemInfoModes.USE);
                isItemInfoRunning = true;
                itemInfoRoot.SetActive(true);

                fadeInTween = tweener.TweenCanvasGroupAlphaTo(
                    canvasGroup,
                    1.0f,
                    0.25f
                );

                // Runs every frame until StopAllCoroutines in the fade-out completion.
                StartCoroutine(FollowMouse());
            });

            isOn = true;
        }

        public void CloseHint()
        {
            if (isOn)
            {
                // Killing the wait means a hint closed within 0.25 seconds never shows, and
                // isItemInfoRunning stays false.
                fadeInWait?.Kill();
                fadeInTween?.Kill();
                fadeInTween = null;

                fadeOutTween = tweener.TweenCanvasGroupAlphaTo(
                    canvasGroup,
                    0.0f,
                    0.25f
                );

                fadeOutTween.OnComplete(() =>
                    {
                        StopAllCoroutines();
                        if (isItemInfoRunning)
                        {
                            itemInfo.Clear();
                            itemInfoRoot.SetActive(false);
                            isItemInfoRunning = false;
                        }
                    }
                );

                isOn = false;
            }
        }

        /// <summary>
        /// Places the panel at the cursor each frame and pushes it back on screen. With a screen
        /// 1920 wide, cursor x 1800 and a scaled width of 300, overflow.x is 180 and x becomes
        /// 1620. With cursor y 100 and a scaled height of 250, overflow.y is 150 and y becomes 250.
        /// </summary>
        private IEnumerator FollowMouse()
        {
            while (true)
            {
                var currentScale = itemInfoRectTransform.lossyScale;
                var newPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y);
                var rectSize = itemInfoRectTransform.rect;
                var overflow = new Vector2Int(
                    (int)(newPosition.x + rectSize.width * currentScale.x - Screen.width),
                    (int)(-(newPosition.y - rectSize.height * currentScale.y))
                );

                if (overflow.x > 0)
                {
                    newPosition.x -= overflow.x;
                }

                if (overflow.y > 0)
                {
                    newPosition.y += overflow.y;
                }

                // The top is clamped separately because the overflow checks only handle the right
                // and bottom edges.
                if (newPosition.y > Screen.height)
                {
                    newPosition.y = Screen.height;
                }

                itemInfoRectTransform.anchoredPosition = newPosition;

                yield return null;
            }
        }
    }
}
