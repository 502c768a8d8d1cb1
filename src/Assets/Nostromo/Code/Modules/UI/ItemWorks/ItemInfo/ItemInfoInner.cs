/*
 * Fills an item info panel from an IItemModel and lets the user move between linked items with a
 * back history. Run stores the mode and history list, then either calls ProceedWithSetup at once
 * or, if Start has not run yet, parks the model until Start has read the localized format
 * templates. ProceedWithSetup clears rows spawned for the previous item and configures the copy
 * and actions buttons. It then builds the common section and either the gift or the item section,
 * requests missing socket and rune textures, and raises OnDone. Following a link pushes the
 * current model onto the shared history and fetches the target asynchronously, and Back pops the
 * last entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.rensavik.Unity.Convergence.Abstractions;
using Nostromo.Code.Abstractions.TexturesFactory;
using Nostromo.Code.Common;
using Nostromo.Code.Common.EnumsAndConstants.Item;
using Nostromo.Code.Common.Interfaces;
using Nostromo.Code.Common.Interfaces.CopyToClipboardWorkaround;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;
using Nostromo.Code.Common.Interfaces.UI.MessageDisplay;
using Nostromo.Code.Common.Utils;
using Nostromo.Code.Modules.BugReporter.Abstractions;
using Nostromo.Code.Modules.Localization.LocalizationService.Abstractions;
using Nostromo.Code.Modules.UI.AbilobuffInfo.Abstractions;
using Nostromo.Code.Modules.UI.ExternalImageDisplay.Abstractions;
using Nostromo.Code.Modules.UI.ItemWorks.ItemInfo.Abstractions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Nostromo.Code.Modules.UI.ItemWorks.ItemInfo
{
    internal class ItemInfoInner : AbstractItemInfoInner
    {
        /// <summary>
        /// Scene references for every text field, group, background, button and prefab the panel
        /// drives; nearly every method reads from it.
        /// </summary>
        [SerializeField] private ItemInfoInnerBindings bindings;
        /// <summary>
        /// Service lookup through Ask&lt;T&gt;. Only the localization service is cached, in Start;
        /// every other service is resolved at the moment it is needed.
        /// </summary>
        [SerializeField] private AbstractConvergence convergence;
        
        /// <summary>
        /// Raised at the end of a completed ProceedWithSetup; it is not raised when setup bails out
        /// because the object was destroyed.
        /// </summary>
        internal event Action OnDone;

        /// <summary>
        /// The model currently on screen, or null before the first setup. It is the value pushed
        /// onto the history when another item is opened, and the copy-link and actions closures
        /// read it at click time.
        /// </summary>
        private IItemModel itemModel;
        private ILocalizationService localizationService;
        /// <summary>
        /// Every GameObject instantiated for the current item, so Clear can destroy it before the
        /// next item is built.
        /// </summary>
        private List<GameObject> thingsToDestroyOnClear;
        private ItemInfoRuneView runeView;
        private bool isPrepared;
        /// <summary>
        /// Unlike the other templates, this one is kept exactly as authored in the field, without
        /// passing through localization.
        /// </summary>
        private string levelMinMaxFormat;
        private string kitFormat;
        private string bnschrsFormat;
        private string armbnschrsFormat;
        private string durabilityFormat;
        private string buyLimitFormat;
        private string boughtOfLimitFormat;
        private string productInfoFormat;
        /// <summary>
        /// Set at the end of Start; until then Run only records the model in pendingItemModel.
        /// </summary>
        private bool isStarted;
        /// <summary>
        /// Only the most recent model passed to Run before Start survives; earlier ones are
        /// overwritten.
        /// </summary>
        private IItemModel pendingItemModel;
        /// <summary>
        /// Back history shared by reference with the caller of Run, so pushes and pops here change
        /// the caller's list too.
        /// </summary>
        private List<IItemModel> previousItemModels;
        /// <summary>
        /// Set in OnDestroy and checked by ProceedWithSetup, which can still be reached later
        /// through an asynchronous fetch callback.
        /// </summary>
        private bool isDestroyed;
        private ItemInfoModes mode;

        private void Awake()
        {
            // Created in Awake rather than Start, so Clear and any setup find the list ready.
            thingsToDestroyOnClear = new List<GameObject>();
        }

        private void Start()
        {
            // Cached once here; the Make* methods use it for template replacement and time spans.
            localizationService = convergence.Ask<ILocalizationService>();
            runeView = bindings.Rune.GetComponent<ItemInfoRuneView>();
            // Clicking the rune view opens the rune's own item through the same history-pushing
            // path as every other link.
            runeView.OnTrigger += runeModel => HandleAnotherItemTriggeredById(runeModel.ArticuleId);
            bindings.BodyHtmlBuilder.OnArticuleLinkTrigger += HandleArticuleLinkTrigger;
            bindings.BodyHtmlBuilder.OnAvatarLinkTrigger += HandleAvatarLinkTrigger;
            bindings.BodyHtmlBuilder.OnAbilityLinkTrigger += HandleAbilityLinkTrigger;
            bindings.CopyButton.onClick.AddListener(HandleCopyButtonTrigger);
            bindings.BackButton.onClick.AddListener(HandleBackButtonTrigger);

            // The templates are read from the fields' authored text before any setup overwrites
            // those fields with real values. This is why Run defers setup until Start; reading
            // them later would capture an already filled-in string.
            levelMinMaxFormat = bindings.ItemLevelMinMaxTextField.text;
            kitFormat = localizationService.LocalizeText(bindings.KitTextField.text);
            bnschrsFormat = localizationService.LocalizeText(bindings.BnschrsTextField.text);
            armbnschrsFormat = localizationService.LocalizeText(bindings.ArmbnschrsTextField.text);
            durabilityFormat = localizationService.LocalizeText(bindings.DurabilityTextField.text);
            buyLimitFormat = localizationService.LocalizeText(bindings.BuyLimitText.text);
            boughtOfLimitFormat = localizationService.LocalizeText(bindings.BoughtOfLimitText.text);
            productInfoFormat = localizationService.LocalizeText(bindings.ProductField.text);
            
            // Must be set before the pending setup below runs, so that a Run called from that
            // setup's callbacks goes straight to ProceedWithSetup.
            isStarted = true;

            if (pendingItemModel != null)
            {
                ProceedWithSetup(pendingItemModel);
                pendingItemModel = null;
            }
        }

        /// <summary>
        /// itemModel must be non-null, because the trace below dereferences it. A null history is
        /// replaced with an empty list, so HandleAnotherItemTriggeredById can always Add to it.
        /// </summary>
        public override void Run(IItemModel itemModel, List<IItemModel> previousItemModels, ItemInfoModes itemInfoMode)
        {
            this.Trace(LogType.Log, $"ItemInfoInner diagnostics -1: {itemModel.ArticuleId}");
            
            mode = itemInfoMode;

            if (previousItemModels == null) previousItemModels = new List<IItemModel>();
            this.previousItemModels = previousItemModels;
            
            if (!isStarted)
            {
                pendingItemModel = itemModel;
            }
            else
            {
                ProceedWithSetup(itemModel);
            }
        }

        /// <summary>
        /// The link text is supplied to the button's ICopyToClipboardButtonWorkaround component in
        /// ProceedWithSetup; this handler only shows the localized confirmation hint.
        /// </summary>
        private void HandleCopyButtonTrigger()
        {
            convergence.Ask<IMessageDisplay>().ShowMessage(
                convergence.Ask<IRawLocalizationDataProvider>().GetLocalizedString("hint.item_link_copied"));
        }

        private void HandleAbilityLinkTrigger(long abilityId)
        {
            convergence.Ask<IAbilobuffInfo>().ShowAbilityInfo(abilityId);
        }

        private void HandleAvatarLinkTrigger(string url)
        {
           convergence.Ask<IExternalImageDisplay>().ShowImage(url); 
        }

        private void HandleArticuleLinkTrigger(long articuleId)
        {
            HandleAnotherItemTriggeredById(articuleId);
        }

        /// <summary>
        /// The current model is pushed before the fetch starts. When the callback returns, Run
        /// rebuilds the panel from the first fetched model, reusing the current mode and the same
        /// history list.
        /// </summary>
        private void HandleAnotherItemTriggeredById(long articuleId)
        {
            this.Trace(LogType.Log, $"ItemInfoInner diagnostics -3: {articuleId}, {itemModel?.ArticuleId}");

            previousItemModels.Add(itemModel);
            
            convergence.Ask<IItemsInfoProvider>().FetchItemModelsForItemArticuleIds(new [] {articuleId},
                itemModels =>
                {
                    this.Trace(LogType.Log, $"ItemInfoInner diagnostics -2: {itemModels.First().ArticuleId}");
                    Run(itemModels.First(), previousItemModels, mode);
                });
        }
        
        /// <summary>
        /// The back button root is active only while the history has entries, so in normal use Last
        /// has something to return. The popped model is shown again through Run with the shortened
        /// list.
        /// </summary>
        private void HandleBackButtonTrigger()
        {
            var lastItemModel = previousItemModels.Last();
            previousItemModels.RemoveAt(previousItemModels.Count -1);
            Run(lastItemModel, previousItemModels, mode);
        }

        private void ProceedWithSetup(IItemModel newItemModel)
        {
            this.Trace(LogType.Log, $"ItemInfoInner diagnostics 0: {newItemModel.ArticuleId}");
            this.Trace(LogType.Log, $"ItemInfoInner diagnostics 1: {bindings != null}");
            this.Trace(LogType.Log, $"ItemInfoInner diagnostics 2: {bindings.BackButtonRoot != null}");
            this.Trace(LogType.Log, $"ItemInfoInner diagnostics 3: {previousItemModels != null}");
            
            // Setup stops here after OnDestroy, for instance when a fetch callback arrives late. A
            // silent bug report is sent and OnDone is not raised.
            if (isDestroyed)
            {
                convergence.Ask<IBugReporter>()?.SendSilentBugReport(
                    "ItemInfoInner super bug :)", "ItemInfoInner super bug :)", true);
                return;
            }
            
            // Rows spawned for the previous item have to go first, or they would pile up under the
            // new item's containers.
            Clear();

            // A null or empty history hides the back button.
            bindings.BackButtonRoot.SetActive(previousItemModels?.Any() ?? false);
            
            // From here on every builder reads only this field, not newItemModel.
            // OverrideAmountText is emptied before MakeCommonContent hands the model to the item
            // icon.
            itemModel = newItemModel.CloneCurrentShallow(); 
            itemModel.OverrideAmountText = "";

            // Prepare link to the clipboard
            bindings.CopyButton.GetComponent<ICopyToClipboardButtonWorkaround>().Setup(
                () => $"<art|{itemModel.ArticuleId}|{itemModel.Title}|#{ColorUtility.ToHtmlStringRGB(itemModel.Color)}|0|{itemModel.Id}|{itemModel.UserId}>");
           
            // Prepare Actions button
            var showItemActionsButton = false;
            // Only NORMAL mode can show the actions button; in any other mode the holder below is
            // hidden.
            if (mode == ItemInfoModes.NORMAL)
            {
                // Items without the Custom tag never get the button. For a Custom item, any one
                // satisfied clause below turns it on.
                if (itemModel.CheckTag(ItemTags.Custom))
                {
                    // For example, a Custom item tagged Tradeable with no custom actions and
                    // Destruction false fails this clause, but it still passes the next one if
                    // CanBeTrashed is true.
                    showItemActionsButton |= (itemModel.CheckTag(ItemTags.Tradeable) ||
                                              itemModel.CheckTag(ItemTags.TemporaryTradable)) &&
                                             (itemModel.CustomActionsList.Any() || itemModel.Destruction);
                    
                    showItemActionsButton |= (itemModel.CanBeTrashed && itemModel.CheckTag(ItemTags.Tradeable)) ||
                                             itemModel.CanDropGift;
                    
                    showItemActionsButton |= itemModel.CanBeEquipped && itemModel.CheckTag(ItemTags.Tradeable);
                    showItemActionsButton |= itemModel.CanBeUnequipped && itemModel.CheckTag(ItemTags.Equipped);
                    
                    // The button is reused across setups, so old listeners are dropped to avoid
                    // one click firing several handlers. The new closure reads the itemModel field
                    // when clicked.
                    bindings.ActionsButton.onClick.RemoveAllListeners();
                    bindings.ActionsButton.onClick.AddListener(() =>
                    {
                        var actionsShower = convergence.Ask<IItemCustomActions>();
                        actionsShower.ShowCustomActionsForItem(itemModel);
                    });
                }
            }
            bindings.ActionsButtonHolder.SetActive(showItemActionsButton);
            
            // Title, icon, recipes and dismantlers are shown whether the item is a gift or not.
            MakeCommonContent();

            // Decided from the incoming model. A GiftInfo whose FromNick is empty still counts as
            // an ordinary item, and the item layout is used.
            var isItGift = newItemModel.GiftInfo != null && !string.IsNullOrEmpty(newItemModel.GiftInfo.FromNick);
            foreach (var itemContentRoot in bindings.ItemContents)
            {
                itemContentRoot.SetActive(!isItGift);
            }
            foreach (var giftContentRoot in bindings.GiftContents)
            {
                giftContentRoot.SetActive(isItGift);
            }

            if (isItGift)
            {
                MakeGiftInfoContent();
            }
            else
            {
                MakeItemInfoContent();
            }

            // Runs after the views exist. Only textures not yet set and with a non-blank name are
            // requested, and results are written back onto the socket and rune models when their
            // callbacks fire.
            LoadSocketsAndRuneTextures();

            OnDone?.Invoke();
        }

        private void LoadSocketsAndRuneTextures()
        {
            var texturesFactory = convergence.Ask<ITexturesFactory>();
            var pathsProvider = convergence.Ask<IItemPathsProvider>();
            foreach (var socketModel in itemModel.Sockets)
            {
                if (socketModel.BackTexture == null && !string.IsNullOrWhiteSpace(socketModel.BackImageName))
                {
                    // Socket backs come from the backgrounds directory and socket fronts from the
                    // images directory; the rune uses the images directory for both.
                    texturesFactory.GetRemoteTextureAsync(pathsProvider.GetPathToBackgroundsDirectory() + socketModel.BackImageName, 
                        texture2D =>
                            socketModel.BackTexture = texture2D);
                }
                
                if (socketModel.FrontTexture == null && !string.IsNullOrWhiteSpace(socketModel.FrontImageName))
                {
                    texturesFactory.GetRemoteTextureAsync(pathsProvider.GetPathToImagesDirectory() + socketModel.FrontImageName, 
                        texture2D =>
                            socketModel.FrontTexture = texture2D);
                }
            }

            var rune = itemModel.Rune;
            if (rune != null)
            {
                if (rune.FrontTexture == null && !string.IsNullOrWhiteSpace(rune.FrontImageName))
                {
                    texturesFactory.GetRemoteTextureAsync(pathsProvider.GetPathToImagesDirectory() + rune.FrontImageName, 
                        texture2D =>
                            rune.FrontTexture = texture2D);
                }
                
                if (rune.BackTexture == null && !string.IsNullOrWhiteSpace(rune.BackImageName))
                {
                    texturesFactory.GetRemoteTextureAsync(pathsProvider.GetPathToImagesDirectory() + rune.BackImageName, 
                        texture2D =>
                            rune.BackTexture = texture2D);
                }
            }
        }
        
        /// <summary>
        /// Destroys the tracked rows and empties the list. Objects that belong to bindings, such as
        /// the rune view, are left in place.
        /// </summary>
        internal void Clear()
        {
            thingsToDestroyOnClear.ForEach(Destroy);
            thingsToDestroyOnClear.Clear();
        }

        /// <summary>
        /// The local functions are re-evaluated on each call, so a null or empty Recipes or
        /// Dismantlers list simply hides the matching group.
        /// </summary>
        private void MakeCommonContent()
        {
            bindings.ItemGameObject.GetComponent<IItem>().Model = itemModel;
            bindings.TitleTextField.text = itemModel.Title.Convert();
            bindings.TitleTextField.color = itemModel.Color;
            
            bool IsGoodForRecipes() => itemModel.Recipes != null && itemModel.Recipes.Any();
            bool IsGoodForDismantler() => itemModel.Dismantlers != null && itemModel.Dismantlers.Any();
            
            // The parent group stays visible if either sub-list has entries.
            bindings.RelevantsGroup.SetActive(IsGoodForDismantler() || IsGoodForRecipes());
            bindings.RecipesGroup.SetActive(IsGoodForRecipes());
            bindings.DismantlersGroup.SetActive(IsGoodForDismantler());

            if (IsGoodForRecipes())
            {
                foreach (var recipe in itemModel.Recipes)
                {
                    var clickableItemName = Instantiate(bindings.ClickableItemPrefab, bindings.RecipesItemsContainer.transform);
                    clickableItemName.Setup(recipe);
                    // Each foreach iteration has its own recipe variable, so every row navigates
                    // to its own ArticuleId.
                    clickableItemName.OnTrigger += () =>
                    {
                        HandleAnotherItemTriggeredById(recipe.ArticuleId);
                    };
                    thingsToDestroyOnClear.Add(clickableItemName.gameObject);
                }
            }
            
            if (IsGoodForDismantler())
            {
                foreach (var dismantler in itemModel.Dismantlers)
                {
                    var clickableItemName = Instantiate(bindings.ClickableItemPrefab, bindings.DismantlersItemsContainer.transform);
                    clickableItemName.Setup(dismantler);
                    clickableItemName.OnTrigger += () =>
                    {
                        HandleAnotherItemTriggeredById(dismantler.ArticuleId);
                    };
                    thingsToDestroyOnClear.Add(clickableItemName.gameObject);
                }
            }
        }

        /// <summary>
        /// Entries are sorted by sibling index so their list positions follow on-screen order, and
        /// a row's background is shown at even positions. Hidden rows are not removed here, so they
        /// still count toward the alternation.
        /// </summary>
        private void MakeGiftInfoContent()
        {
            var entries = bindings.GiftEntriesWithAlternatingBackgrounds.OrderBy(o => o.transform.GetSiblingIndex()).ToList();
            // Shown when any cost is nonzero. A positive "Was" value takes precedence; for
            // example, CostCoins 80 with CostCoinsWas 100 displays 100.
            if ((itemModel.CostCoins == 0 && itemModel.CostPremiums == 0 && itemModel.CostTeeth == 0) == false)
            {
                bindings.GiftMoneyView.UpdateFromValues(
                    itemModel.CostCoinsWas > 0 ? itemModel.CostCoinsWas : itemModel.CostCoins,
                    itemModel.CostPremiumsWas > 0 ? itemModel.CostPremiumsWas : itemModel.CostPremiums,
                    itemModel.CostTeethWas > 0 ? itemModel.CostTeethWas : itemModel.CostTeeth);
                bindings.GiftMoneyViewRoot.SetActive(true);
                bindings.GiftMoneyViewBackground.SetActive(entries.FindIndex(o => o == bindings.GiftMoneyViewRoot) % 2 == 0);
            }
            else
            {
                bindings.GiftMoneyViewRoot.SetActive(false);
            }
            
            // Expiry text appears only for a positive ExpirySeconds, formatted as an abbreviated
            // localized time span.
            bindings.GiftExpiryTextGroup.SetActive(itemModel.ExpirySeconds > 0);
            if (bindings.GiftExpiryTextGroup.activeSelf)
            {
                bindings.GiftExpiryTextBackground.SetActive(entries.FindIndex(o => o == bindings.GiftExpiryTextGroup) % 2 == 0);
                var expiryTime = TimeSpan.FromSeconds(itemModel.ExpirySeconds);
                bindings.GiftExpiryTextField.text = localizationService.LocalizeTimeSpanAbbreviated(expiryTime);
            }
            
            bindings.GiftBodyHtmlBuilder.Render(itemModel.BodyText);
            
            bindings.GiftInShopTextGroup.SetActive(!string.IsNullOrWhiteSpace(itemModel.InShopText));
            if (bindings.GiftInShopTextGroup.activeSelf)
            {
                bindings.GiftInShopTextField.text = itemModel.InShopText;
            }

            // A matching sender and recipient race writes the nick into the ally field; any other
            // combination uses the enemy field.
            if (itemModel.GiftInfo.FromRace == itemModel.GiftInfo.ToRace)
            {
                bindings.GiftFromEnemyField.gameObject.SetActive(false);
                bindings.GiftFromAllyField.gameObject.SetActive(true);
                bindings.GiftFromAllyField.text = itemModel.GiftInfo.FromNick;
            }
            else
            {
                bindings.GiftFromEnemyField.gameObject.SetActive(true);
                bindings.GiftFromAllyField.gameObject.SetActive(false);
                bindings.GiftFromEnemyField.text = itemModel.GiftInfo.FromNick;
            }

            bindings.GiftMessageField.text = itemModel.GiftInfo.Message;
        }

        /// <summary>
        /// Hidden rows are removed from entries, so alternating backgrounds follow the visible
        /// order. For example, with entries [Quantity, Money, ItemType] and Quantity hidden, Money
        /// sits at index 0 and gets a background while ItemType at 1 does not.
        /// </summary>
        private void MakeItemInfoContent()
        {
            var entries = bindings.ItemEntriesWithAlternatingBackgrounds.OrderBy(o => o.transform.GetSiblingIndex()).ToList();

            bindings.PassingIndicator.SetActive(itemModel.Tradeable);
            bindings.NoPassingIndicator.SetActive(!itemModel.Tradeable);
            
            // A zero or negative maximum hides durability; otherwise %current% and %total% are
            // filled into the localized template.
            bindings.DurabilityGroup.SetActive(itemModel.DurabilityMaximum > 0);
            if (bindings.DurabilityGroup.activeSelf)
            {
                bindings.DurabilityTextField.text = durabilityFormat
                    .Replace("%current%", itemModel.DurabilityCurrent.ToString())
                    .Replace("%total%", itemModel.DurabilityMaximum.ToString());
            }
            
            // Only the indicator whose index equals Race is shown; a Race outside the array's
            // range leaves all of them hidden.
            for (var index = 0; index < bindings.RaceIndicators.Length; index++)
            {
                bindings.RaceIndicators[index].SetActive(index == itemModel.Race);
            }
            
            // A nonzero maximum selects the range template; for example, min 5 and max 10 fill
            // %MIN% with 5 and %MAX% with 10. Otherwise a nonzero minimum shows alone, and both
            // zero hide the level.
            if (itemModel.LevelMaximum != 0)
            {
                bindings.ItemLevelTextField.gameObject.SetActive(false); 
                bindings.ItemLevelMinMaxTextField.text = levelMinMaxFormat
                    .Replace("%MIN%", itemModel.LevelMinimum.ToString())
                    .Replace("%MAX%", itemModel.LevelMaximum.ToString());
                bindings.ItemLevelMinMaxTextField.gameObject.SetActive(true);
            }
            else
            {
                bindings.ItemLevelMinMaxTextField.gameObject.SetActive(false);
                if (itemModel.LevelMinimum != 0)
                {
                    bindings.ItemLevelTextField.text = itemModel.LevelMinimum.ToString();
                    bindings.ItemLevelTextField.gameObject.SetActive(true);
                }
                else
                {
                    bindings.ItemLevelTextField.gameObject.SetActive(false); 
                }
            }

            // Quantity appears only from 1000 upward; an amount of 999 hides the row and drops it
            // from the alternation.
            bindings.QuantityGroup.SetActive(itemModel.Amount >= 1000);
            if (bindings.QuantityGroup.activeSelf)
            {
                bindings.QuantityTextField.text = itemModel.Amount.ToString();
            }
            else
            {
                entries.Remove(bindings.QuantityGroup);
            }
            
            if ((itemModel.CostCoins == 0 && itemModel.CostPremiums == 0 && itemModel.CostTeeth == 0) == false)
            {
                bindings.MoneyView.UpdateFromValues(
                    itemModel.CostCoinsWas > 0 ? itemModel.CostCoinsWas : itemModel.CostCoins,
                    itemModel.CostPremiumsWas > 0 ? itemModel.CostPremiumsWas : itemModel.CostPremiums,
                    itemModel.CostTeethWas > 0 ? itemModel.CostTeethWas : itemModel.CostTeeth);
                bindings.MoneyViewRoot.SetActive(true);
            }
            else
            {
                bindings.MoneyViewRoot.SetActive(false);
                entries.Remove(bindings.MoneyViewRoot);
            }
            
            bindings.ItemTypeGroup.SetActive(!string.IsNullOrWhiteSpace(itemModel.ItemType));
            if (bindings.ItemTypeGroup.activeSelf)
            {
                bindings.ItemTypeTextField.text = itemModel.ItemType;
            }
            else
            {
                entries.Remove(bindings.ItemTypeGroup);
            }
            
            // Unlike its neighbours, the cooldown group stays in entries when hidden, so it still
            // takes up a position in the background alternation.
            var isCooldownPresent = itemModel.CooldownData != null && !string.IsNullOrWhiteSpace(itemModel.CooldownData.Title);
            bindings.CooldownGroup.SetActive(isCooldownPresent);
            if (isCooldownPresent)
            {
                bindings.CooldownTitleTextField.text = itemModel.CooldownData.Title;
                bindings.CooldownValueTextField.text = itemModel.CooldownData.Value;
                bindings.CooldownDescriptionTextField.text = itemModel.CooldownData.Description;
            }
            
            bindings.SlotTypeLineRoot.SetActive(!string.IsNullOrWhiteSpace(itemModel.BaseSlotType));
            if (bindings.SlotTypeLineRoot.activeSelf)
            {
                bindings.SlotTypeTextField.text = itemModel.BaseSlotType;
            }
            else
            {
                entries.Remove(bindings.SlotTypeLineRoot);
            }
            
            // The kit link URL is built once at setup from the main host URL and KitId and
            // captured by the listener. Old listeners are cleared first because the button is
            // reused.
            bindings.KitTextGroup.SetActive(!string.IsNullOrWhiteSpace(itemModel.KitText));
            if (bindings.KitTextGroup.activeSelf)
            {
                bindings.KitTextField.text = kitFormat.Replace("%1", itemModel.KitText);
                bindings.KitButton.onClick.RemoveAllListeners();
                var url = convergence.Ask<IMainHostNameProvider>().GetMainHostUrl() + "info/bsinfo.php?id=" +
                          itemModel.KitId;
                bindings.KitButton.onClick.AddListener(() => Application.OpenURL(url));
            }
            else
            {
                entries.Remove(bindings.KitTextGroup);
            }
            
            bindings.BnschrsTextGroup.SetActive(!string.IsNullOrWhiteSpace(itemModel.BnschrsText));
            if (bindings.BnschrsTextGroup.activeSelf)
            {
                bindings.BnschrsTextField.text = bnschrsFormat.Replace("%1", itemModel.BnschrsText);
                bindings.BnschrsButton.onClick.RemoveAllListeners();
                var url = convergence.Ask<IMainHostNameProvider>().GetMainHostUrl() + "info/bonuschrsinfo.php?id=" +
                          itemModel.BnschrsId;
                bindings.BnschrsButton.onClick.AddListener(() => Application.OpenURL(url));
            }
            else
            {
                entries.Remove(bindings.BnschrsTextGroup);
            }
            
            // This group gets text only and has no link button.
            bindings.ArmbnschrsTextGroup.SetActive(!string.IsNullOrWhiteSpace(itemModel.ArmbnschrsText));
            if (bindings.ArmbnschrsTextGroup.activeSelf)
            {
                bindings.ArmbnschrsTextField.text = armbnschrsFormat.Replace("%1", itemModel.ArmbnschrsText);
            }
            else
            {
                entries.Remove(bindings.ArmbnschrsTextGroup);
            }
            
            bindings.ExpiryTextGroup.SetActive(itemModel.ExpirySeconds > 0);
            if (bindings.ExpiryTextGroup.activeSelf)
            {
                var expiryTime = TimeSpan.FromSeconds(itemModel.ExpirySeconds);
                bindings.ExpiryTextField.text = localizationService.LocalizeTimeSpanAbbreviated(expiryTime);
            }
            else
            {
                entries.Remove(bindings.ExpiryTextGroup);
            }
            
            // Each socket gets its own instantiated view, tracked for Clear. Run is called before
            // SetModel, and clicking the view opens the item given by IncArtId.
            if (itemModel.Sockets.Any())
            {
                bindings.SocketsGroup.SetActive(true);
                foreach (var socketModel in itemModel.Sockets)
                {
                    var prefab = Instantiate(bindings.SocketPrefab, bindings.SocketsContainer.transform);
                    var prefabView = prefab.GetComponent<ItemInfoSocketView>();
                    prefabView.Run();
                    prefabView.SetModel(socketModel);
                    prefabView.OnTrigger += () => { HandleAnotherItemTriggeredById(socketModel.IncArtId); };
                    thingsToDestroyOnClear.Add(prefab.gameObject);
                }
            }
            else
            {
                entries.Remove(bindings.SocketsGroup);
                bindings.SocketsGroup.SetActive(false); // For sure
            }

            // The rune view is a fixed binding, reused rather than instantiated, so it is not
            // added to thingsToDestroyOnClear.
            if (itemModel.Rune != null)
            {
                bindings.RuneRoot.SetActive(true);
                runeView.SetModel(itemModel.Rune);
            }
            else
            {
                bindings.RuneRoot.SetActive(false);
                entries.Remove(bindings.RuneRoot);
            }

            // A row removed from entries makes FindIndex return -1. Since -1 % 2 is -1, not 0, its
            // background stays off.
            bindings.QuantityGroupBackground.SetActive(entries.FindIndex(o => o == bindings.QuantityGroup) % 2 == 0);
            bindings.MoneyViewBackground.SetActive(entries.FindIndex(o => o == bindings.MoneyViewRoot) % 2 == 0);
            bindings.ItemTypeBackground.SetActive(entries.FindIndex(o => o == bindings.ItemTypeGroup) % 2 == 0);
            bindings.CooldownBackground.SetActive(entries.FindIndex(o => o == bindings.CooldownGroup) % 2 == 0);
            bindings.SlotTypeLineBackground.SetActive(entries.FindIndex(o => o == bindings.SlotTypeLineRoot) % 2 == 0);
            bindings.KitTextBackground.SetActive(entries.FindIndex(o => o == bindings.KitTextGroup) % 2 == 0);
            bindings.ExpiryTextBackground.SetActive(entries.FindIndex(o => o == bindings.ExpiryTextGroup) % 2 == 0);
            // Uses Unity's object truthiness, so a missing or destroyed RuneRoot skips the
            // background update.
            if (bindings.RuneRoot)
            {
                bindings.RuneRootBackground.SetActive(entries.FindIndex(o => o == bindings.RuneRoot) % 2 == 0);
            }
            bindings.SocketsGroupBackground.SetActive(entries.FindIndex(o => o == bindings.SocketsGroup) % 2 == 0);

            // The requirements root starts hidden and is turned on only for recipe items, whose
            // stats go there instead of the normal stats container.
            bindings.RequirementStatsRoot.SetActive(false);
            if (itemModel.StatsList != null)
            {
                GameObject statsParent;
                if (itemModel.IsRecipe)
                {
                    bindings.RequirementStatsRoot.SetActive(true);
                    statsParent = bindings.RequirementStatsContainer;
                }
                else
                {
                    statsParent = bindings.StatsContainer;
                }

                // Stat rows continue the alternation after the remaining entries. For example,
                // with 3 entries left, the first stat gets count 3 (no background) and the second
                // gets 4 (background).
                var count = entries.Count;
                foreach (var statData in itemModel.StatsList)
                {
                    var prefab = Instantiate(bindings.StatBarPrefab, statsParent.transform);
                    var prefabView = prefab.GetComponent<ItemInfoStatView>();
                    prefabView.SetBackgroundVisibility(count++ % 2 == 0);
                    prefabView.SetTexts(statData.Title, statData.Value);
                    prefabView.SetImprovement(statData.ImprovementPicturesListing, statData.ImprovementValue);
                    prefabView.SetAbilityId(statData.AbilityId);
                    // An AbilityId of 0 means the stat has no ability, so no click handler is
                    // attached.
                    if (statData.AbilityId != 0)
                    {
                        prefabView.OnTrigger += () =>
                        {
                            convergence.Ask<IAbilobuffInfo>().ShowAbilityInfo(statData.AbilityId);
                        };
                    }

                    thingsToDestroyOnClear.Add(prefab.gameObject);
                }
            }

            // Any GiftInfo, even one with an empty FromNick that still reaches this item layout,
            // hides the properties text.
            bindings.PropertiesGroupRoot.SetActive(itemModel.GiftInfo == null &&
                                                   !string.IsNullOrWhiteSpace(itemModel.PropertiesText));
            if (bindings.PropertiesGroupRoot.activeSelf)
            {
                bindings.PropertiesTextField.text = itemModel.PropertiesText.Convert();
            }

            bindings.BodyTextGroupRoot.SetActive(!string.IsNullOrWhiteSpace(itemModel.BodyText));
            if (bindings.BodyTextGroupRoot.activeSelf)
            {
                bindings.BodyHtmlBuilder.Render(itemModel.BodyText);
            }

            bindings.InShopTextGroup.SetActive(!string.IsNullOrWhiteSpace(itemModel.InShopText));
            if (bindings.InShopTextGroup.activeSelf)
            {
                bindings.InShopTextField.text = itemModel.InShopText;
            }
            
            // Each reason gets its own instantiated row placed directly under the group, with
            // worldPositionStays false, and the row is tracked for Clear.
            if (itemModel.ForbiddenReasonsList.Any())
            {
                bindings.ForbiddenReasonsGroup.SetActive(true);
                foreach (var text in itemModel.ForbiddenReasonsList)
                {
                    var reasonView = Instantiate(bindings.ForbiddenReasonPrefab, bindings.ForbiddenReasonsGroup.transform, false);
                    reasonView.SetText(text);
                    thingsToDestroyOnClear.Add(reasonView.gameObject);
                }
            }
            else
            {
                bindings.ForbiddenReasonsGroup.SetActive(false); // For sure
            }
            
            // The per-purchase limit is shown only above 1, so a limit of 1 leaves the row hidden.
            if (itemModel.OnePurchaseAmountLimit > 1)
            {
                bindings.BuyLimitGroup.SetActive(true);
                bindings.BuyLimitText.text = buyLimitFormat.Replace("%VAL%", itemModel.OnePurchaseAmountLimit.ToString());
            }
            else
            {
                bindings.BuyLimitGroup.SetActive(false);
            }
            
            // Shows how much has been bought against the overall limit; a limit of 0 or less hides
            // the row.
            if (itemModel.AllPurchasesAmountLimit > 0)
            {
                bindings.BoughtOfLimitGroup.SetActive(true);
                bindings.BoughtOfLimitText.text = boughtOfLimitFormat
                    .Replace("%CURRENT%", itemModel.PurchasedAmountTowardsLimit.ToString())
                    .Replace("%TOTAL%", itemModel.AllPurchasesAmountLimit.ToString());
            }
            else
            {
                bindings.BoughtOfLimitGroup.SetActive(false);
            }
            
            // RecipeInfo must be non-null. A null ProdTitle marks a non-recipe item and hides the
            // whole block.
            var recipeInfo = itemModel.RecipeInfo;
            if (recipeInfo.ProdTitle != null)
            {
                bindings.RecipeInfoRoot.SetActive(true);
                bindings.ProductField.text = productInfoFormat
                    .Replace("%COLOR%", recipeInfo.ProdColor)
                    .Replace("%TITLE%", recipeInfo.ProdTitle)
                    .Replace("%VAL%", recipeInfo.ProdCnt);
                bindings.ProductButton.onClick.RemoveAllListeners();
                bindings.ProductButton.onClick.AddListener(() => HandleAnotherItemTriggeredById(recipeInfo.ProdArticuleId));

                // Ingredient backgrounds alternate from the ingredient's own index, independently
                // of the entries list above.
                for (int i = 0; i < itemModel.RecipeInfo.IngredientsList.Count; i++)
                {
                    var ingredientData = itemModel.RecipeInfo.IngredientsList[i];
                    var ingredientView = Instantiate(bindings.IngredientPrefab, bindings.IngredientsContainer.transform);
                    ingredientView.SetBackgroundVisibility(i % 2 == 0);
                    ingredientView.Setup(ingredientData.Color, ingredientData.Text, ingredientData.Cnt);
                    ingredientView.OnTrigger += () => HandleAnotherItemTriggeredById(ingredientData.ArticuleId);
                    thingsToDestroyOnClear.Add(ingredientView.gameObject);
                }
            }
            else
            {
                bindings.RecipeInfoRoot.SetActive(false);
            }
        }

        /// <summary>
        /// After this runs, any later ProceedWithSetup call only files a bug report and returns.
        /// </summary>
        private void OnDestroy()
        {
            isDestroyed = true;
            this.Trace(LogType.Log, "ItemInfoInner diagnostics: Destroy!");
        }
    }
}
