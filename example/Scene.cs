// The scene that Unity would load, built in code: the convergence with every service, the UI manager with the
// item info window prefab, the hint, and an item slot. Serialized fields are filled as Unity's loader fills
// them: each takes the component on its own object, else an object of its name beneath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using com.rensavik.Unity.Converged;
using com.rensavik.Unity.Convergence.Abstractions;
using Nostromo.Code.Common;
using Nostromo.Code.Common.CopyToClipboardWorkaround;
using Nostromo.Code.Common.MyInput;
using Nostromo.Code.Common.UI;
using Nostromo.Code.Common.UI.MyUnityUI;
using Nostromo.Code.Modules.Localization.LocalizationService;
using Nostromo.Code.Modules.Tweener;
using Nostromo.Code.Modules.UI.ItemWorks.Item;
using Nostromo.Code.Modules.UI.ItemWorks.ItemInfo;
using Nostromo.Code.Modules.UI.Management;
using Nostromo.Stubs;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds in code the object tree the app expects, with every object made under an inactive root
/// that is activated only at the end, so components wake with their fields already set. The root
/// carries the convergence and the services. The info window is built under an inactive prefab
/// holder and handed to the UiManager, and the hint and the slot follow. Fill gives each null
/// serialized field the shared convergence or, through Make, a component or a child object named
/// after the field. Make fills each component it adds in turn, so the tree grows on demand. After
/// every Fill the Layout pairs nest children under their rows.
/// </summary>
internal class Scene
{
    // The components that a prefab holds on an object beside those of its fields.
    private static readonly Dictionary<string, Type> Extras = new Dictionary<string, Type>
    {
        ["rune"] = typeof(ItemInfoRuneView), ["itemGameObject"] = typeof(ItemView),
        ["moneyViewGameObject"] = typeof(GeneralMoneyView), ["giftMoneyView"] = typeof(GeneralMoneyView),
        ["statBarPrefab"] = typeof(ItemInfoStatView), ["socketPrefab"] = typeof(ItemInfoSocketView),
        ["copyButton"] = typeof(CopyToClipboardButton), ["ingredientPrefab"] = typeof(LocalizedText)
    };

    // Parent: children, where a row holds more than one object.
    private const string Layout = "backButtonRoot:backButton actionsButtonHolder:actionsButton " +
        "giftMoneyViewRoot:giftMoneyViewBackground,giftMoneyView giftExpiryTextGroup:giftExpiryTextBackground,giftExpiryTextField " +
        "giftInShopTextGroup:giftInShopTextField moneyViewRoot:moneyViewBackground,moneyViewGameObject durabilityGroup:durabilityTextField " +
        "quantityGroup:quantityGroupBackground,quantityTextField itemTypeGroup:itemTypeBackground,itemTypeTextField " +
        "cooldownGroup:cooldownBackground,cooldownTitleTextField,cooldownValueTextField,cooldownDescriptionTextField " +
        "slotTypeLineRoot:slotTypeLineBackground,slotTypeTextField kitTextGroup:kitTextBackground,kitTextField,kitButton " +
        "bnschrsTextGroup:bnschrsTextBackground,bnschrsTextField,bnschrsButton armbnschrsTextGroup:armbnschrsTextBackground,armbnschrsTextField " +
        "expiryTextGroup:expiryTextBackground,expiryTextField propertiesGroupRoot:propertiesTextField requirementStatsRoot:requirementStatsContainer " +
        "socketsGroup:socketsGroupBackground,socketsContainer bodyTextGroupRoot:bodyHtmlBuilder inShopTextGroup:inShopTextField " +
        "runeRoot:runeRootBackground,rune buyLimitGroup:buyLimitText boughtOfLimitGroup:boughtOfLimitText " +
        "recipeInfoRoot:productField,productButton,ingredientsContainer recipesGroup:recipesItemsContainer " +
        "dismantlersGroup:dismantlersItemsContainer relevantsGroup:recipesGroup,dismantlersGroup " +
        "buttonRoot:statBarButton,socketButton,runeButton expirationRoot:expiration improvementRoot:improvementValueField";

    /// <summary>
    /// Rows named here are left out of both item and gift contents in BuildInner.
    /// </summary>
    private const string CommonRows = "titleTextField itemGameObject relevantsGroup backButtonRoot actionsButtonHolder copyButton prefabs";

    /// <summary>
    /// The ConvergenceRoot on Root; Fill hands it to every AbstractConvergence field, and Ask
    /// forwards to it.
    /// </summary>
    private readonly AbstractConvergence convergence;

    internal Scene(string cataloguePath, bool touchMode)
    {
        // Emptied first, so a second Scene in the same process does not start with the previous
        // one's behaviours.
        Engine.behaviours.Clear();
        (Screen.width, Screen.height, Input.mousePosition, GUIUtility.systemCopyBuffer) = (1280, 720, default, null);
        // Set while the root is still inactive, so components already see the mode when they wake.
        ApplicationConfig.IsTouchMode = touchMode;

        Root = new GameObject("game");
        Root.SetActive(false); // Loading: all wakes at once when the scene is built
        convergence = Root.AddComponent<ConvergenceRoot>();
        // Strings.txt is read from the program's base directory, not from beside the catalogue,
        // and a missing file throws here.
        Set(Root.AddComponent<LocalizationService>(), "strings", new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Strings.txt"))));
        Set(Root.AddComponent<ItemsServer>(), "cataloguePath", cataloguePath);
        // The art folder sits beside the catalogue file: for data/items.txt under working
        // directory W it is W/data/art/, and images go under W/data/art/images/.
        var art = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(cataloguePath)), "art") + "/";
        var hostSettings = Root.AddComponent<HostSettings>();
        Set(hostSettings, "mainHostUrl", "http://localhost:8080/");
        Set(hostSettings, "imagesDirectory", art + "images/");
        Set(hostSettings, "backgroundsDirectory", art + "backgrounds/");
        foreach (var service in new[] { typeof(Tweener), typeof(RemoteTextures), typeof(BugReporter), typeof(MessageDisplay),
                     typeof(AbilobuffInfo), typeof(ExternalImageDisplay), typeof(ItemCustomActions), typeof(ItemInfoUILauncher) })
        {
            Root.AddComponent(service);
        }

        // Holder puts the window under a new inactive "prefabs" child of the root, so the window
        // stays asleep as a template.
        var window = Child(Holder(Root), "itemInfoWindow");
        foreach (var part in new[] { typeof(CanvasGroup), typeof(MyScrollRect), typeof(PositionCorrectionSlave), typeof(ItemInfoUIBindings),
                     typeof(ItemInfoUIPositioning), typeof(ItemInfoUICloseCallResponder) })
        {
            window.AddComponent(part);
        }
        // Built before the window's own Fill, so a window field whose name matches an existing
        // child reuses that child instead of getting a new one.
        BuildInner(window);
        window.components.ForEach(Fill);
        // The prefabs field gets a two-element array holding the window and a null.
        Set(Child(Root, "uiManager").AddComponent<UiManager>(), "prefabs", new[] { window, null });

        var hint = Child(Root, "hint");
        // Alpha 0 keeps the hint out of PrintScreen and FindButton until something raises it.
        hint.AddComponent<CanvasGroup>().alpha = 0;
        var hintRoot = Child(hint, "itemInfoRoot");
        ((RectTransform)hintRoot.transform).rect = new Rect(0, 0, 300, 400);
        var itemInfoHint = hint.AddComponent<ItemInfoHint>();
        // The hint gets its own ItemInfoInner under itemInfoRoot, separate from the window's.
        Set(itemInfoHint, "itemInfo", BuildInner(hintRoot));
        Set(itemInfoHint, "itemInfoRoot", hintRoot);
        Set(itemInfoHint, "itemInfoRectTransform", hintRoot.transform);
        // Filled after the explicit Sets; Fill skips fields that already have values, so those
        // values stand.
        Fill(itemInfoHint);

        Slot = Child(Root, "slot");
        foreach (var part in new[] { typeof(ItemView), typeof(Button), typeof(PointerEventsDispatcher), typeof(ItemInfoHintInvoker), typeof(ItemInfoUIInvoker) })
        {
            // Each slot component whose type declares itemModelProviderGameObject points it at the
            // slot itself. For components without that field, Set does nothing.
            Set(Slot.AddComponent(part), "itemModelProviderGameObject", Slot);
        }
        // The components added in the loop are filled only now, after the provider field has been
        // set.
        Slot.components.ForEach(Fill);
        ((GameObject)Get(Slot.GetComponent<ItemView>(), "ghostMark")).SetActive(false);
        var invoker = Slot.GetComponent<ItemInfoUIInvoker>();
        // Game's show command clicks this button.
        Slot.GetComponent<Button>().onClick.AddListener(invoker.ShowInfo);

        // Everything wakes now, with its fields already filled.
        Root.SetActive(true);
    }

    internal GameObject Root { get; }
    internal GameObject Slot { get; }
    /// <summary>
    /// Forwards to the convergence; Game asks it for IItemsInfoProvider.
    /// </summary>
    internal T Ask<T>() where T : class => convergence.Ask<T>();

    /// <summary>
    /// Builds one ItemInfoInner with its bindings under a new "inner" child of parent and returns
    /// it; the window and the hint each call it once.
    /// </summary>
    private ItemInfoInner BuildInner(GameObject parent)
    {
        var innerObject = Child(parent, "inner");
        innerObject.AddComponent<ItemInfoInnerBindings>();
        var inner = innerObject.AddComponent<ItemInfoInner>();
        // Filling creates the children named by the inner components' fields, and its Layout pass
        // nests the grouped ones under their rows.
        innerObject.components.ForEach(Fill);
        var bindings = innerObject.GetComponent<ItemInfoInnerBindings>();
        // Three pictures, race0 to race2, each with a RawImage.
        Set(bindings, "raceIndicators", Pictures(Child(innerObject, "raceIndicators"), "race", 3).ToArray());

        // Only direct children of inner count, so objects that Layout moved under a row are not
        // rows themselves.
        var rows = innerObject.transform.children.Select(child => child.gameObject).Where(row => !CommonRows.Split(' ').Contains(row.name)).ToList();
        // A "gift" name prefix decides the split: giftMoneyViewRoot becomes a gift row, and
        // moneyViewRoot becomes an item row.
        var itemRows = rows.Where(row => !row.name.StartsWith("gift")).ToList();
        var giftRows = rows.Except(itemRows).ToList();
        // quantityGroup holds quantityGroupBackground and qualifies; durabilityGroup holds only
        // durabilityTextField and does not.
        bool HasBackground(GameObject row) => row.transform.children.Any(child => child.gameObject.name.EndsWith("Background"));
        Set(bindings, "itemContents", itemRows);
        Set(bindings, "giftContents", giftRows);
        Set(bindings, "itemEntriesWithAlternatingBackgrounds", itemRows.Where(HasBackground).ToList());
        Set(bindings, "giftEntriesWithAlternatingBackgrounds", giftRows.Where(HasBackground).ToList());

        // Fields get either a template with placeholders such as %MIN% or a key prefixed with
        // "itemInfo.", e.g. kitTextField gets "itemInfo.kit".
        SetText(bindings, "itemLevelMinMaxTextField", "Level %MIN%-%MAX%");
        foreach (var (field, key) in new[] { ("kitTextField", "kit"), ("bnschrsTextField", "bnschrs"), ("armbnschrsTextField", "armbnschrs"),
                     ("durabilityTextField", "durability"), ("buyLimitText", "buy_limit"), ("boughtOfLimitText", "bought_of_limit"), ("productField", "product") })
        {
            SetText(bindings, field, "itemInfo." + key);
        }
        // statBarPrefab is a GameObject field. Make made it as "statBar" under a "prefabs" holder
        // and gave it an ItemInfoStatView through Extras.
        var statView = ((GameObject)Get(bindings, "statBarPrefab")).GetComponent<ItemInfoStatView>();
        SetText(statView, "textField", "%LABEL%: %VALUE%");
        SetText(statView, "improvementValueField", "+%1");
        // Three grade pictures, grade0 to grade2, go under the stat view's improvementRoot.
        Set(statView, "imageObjectsByGrade", Pictures((GameObject)Get(statView, "improvementRoot"), "grade", 3));
        // The ingredient prefab's object carries a LocalizedText, added through Extras.
        SetText((Component)Get(bindings, "ingredientPrefab"), "textField", "itemInfo.ingredient");
        return inner;
    }

    private void Fill(Component component)
    {
        // GetFields does not return private fields declared on base classes, so those are never
        // filled here.
        foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
        {
            // Fields that already hold a value, from Set, an initialiser or an earlier Fill, are
            // kept, so Fill can run twice on one component. Fields of other types, strings
            // included, stay untouched.
            if (!field.IsDefined(typeof(SerializeField)) || field.GetValue(component) != null) continue;
            if (field.FieldType == typeof(AbstractConvergence)) field.SetValue(component, convergence);
            else if (typeof(Object).IsAssignableFrom(field.FieldType)) field.SetValue(component, Make(field.FieldType, field.Name, component.gameObject));
        }
        // For each "parent:children" entry, children found directly under this object move under
        // the parent when both exist there; e.g. kitTextField moves into kitTextGroup once both
        // have been made.
        foreach (var pair in Layout.Split(' ').Select(pair => pair.Split(':')))
        {
            var parent = Find(component.gameObject, pair[0]);
            foreach (var name in pair[1].Split(','))
            {
                if (parent != null && Find(component.gameObject, name) is { } child) child.transform.SetParent(parent.transform);
            }
        }
    }

    private Object Make(Type type, string name, GameObject owner)
    {
        // A component of the wanted type already on the owner satisfies the field, so a Button
        // field on an object with a Button takes that Button.
        var own = owner.components.FirstOrDefault(type.IsInstanceOfType);
        if (own != null) return own;
        // "socketPrefab" goes, as an object named "socket", under the owner's "prefabs" child;
        // Holder makes that child inactive when it is missing. The six characters cut off are
        // "Prefab".
        var isPrefab = name.EndsWith("Prefab");
        var parent = isPrefab ? Find(owner, "prefabs") ?? Holder(owner) : owner;
        // A field named just "button" on object "kit" becomes "kitButton"; other names stay as
        // they are.
        var objectName = isPrefab ? name.Substring(0, name.Length - 6) : name == "button" ? owner.name + "Button" : name;
        // An existing child of that name is reused rather than duplicated.
        var made = Find(parent, objectName) ?? Child(parent, objectName);
        // The "ackground" ending catches both "Background" and "background". These objects, names
        // ending in "Indicator" and ghostMark get a RawImage, so PrintScreen lists them as
        // pictures.
        if (name.EndsWith("ackground") || name.EndsWith("Indicator") || name == "ghostMark") made.AddComponent<RawImage>();
        // The field's own type, unless it is GameObject, plus any Extras entry for the name.
        var parts = new[] { type, Extras.GetValueOrDefault(name) }.Where(part => part != null && part != typeof(GameObject));
        // Types already present are skipped; each new component is filled at once, which recurses
        // down its own fields.
        foreach (var part in parts.Where(part => !made.components.Any(part.IsInstanceOfType)))
        {
            Fill(made.AddComponent(part));
        }
        // A GameObject field gets the object itself; any other gets the object's first component
        // of the field's type.
        return type == typeof(GameObject) ? made : made.components.First(type.IsInstanceOfType);
    }

    private static GameObject Child(GameObject parent, string name)
    {
        // Always makes a new object, even when the parent already has a child of that name.
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    // A prefab is an active object kept under an inactive holder: it neither wakes nor shows.
    private static GameObject Holder(GameObject parent)
    {
        var holder = Child(parent, "prefabs");
        holder.SetActive(false);
        return holder;
    }

    private static GameObject Find(GameObject parent, string name)
    {
        // Looks at direct children only and returns the first match, or null.
        return parent.transform.children.Select(child => child.gameObject).FirstOrDefault(child => child.name == name);
    }

    private static List<GameObject> Pictures(GameObject parent, string name, int count)
    {
        // Names run from name0 to name(count−1); ("race", 3) gives race0, race1 and race2.
        return Enumerable.Range(0, count).Select(i => Child(parent, name + i)).Select(picture =>
        {
            picture.AddComponent<RawImage>();
            return picture;
        }).ToList();
    }

    /// <summary>
    /// Looks up a non-public instance field on the runtime type, or returns null when there is
    /// none.
    /// </summary>
    private static FieldInfo Field(object target, string name) => target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
    private static object Get(object target, string name) => Field(target, name).GetValue(target);
    /// <summary>
    /// The null-conditional makes Set do nothing for a missing field, while Get throws.
    /// </summary>
    private static void Set(object target, string name, object value) => Field(target, name)?.SetValue(target, value);
    /// <summary>
    /// The field must hold a TextMeshProUGUI, or the cast fails.
    /// </summary>
    private static void SetText(object target, string field, string text) => ((TextMeshProUGUI)Get(target, field)).text = text;
}
