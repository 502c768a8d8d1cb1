using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nostromo.Code.Modules.UI.ItemWorks.ItemInfo;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs, played through the example's scene as a player would.
public class ItemInfoTests
{
    private Game game = new Game(Path.Combine(AppContext.BaseDirectory, "catalogue.json"), false);

    private string Run(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var command in commands) game.Do(command);
        return output.ToString();
    }

    private string Screen(params string[] commands) => Run(commands.Append("screen").ToArray());

    private static void Has(string screen, params string[] lines)
    {
        foreach (var line in lines) Assert.Contains(line, screen);
    }

    private static void Lacks(string screen, params string[] lines)
    {
        foreach (var line in lines) Assert.DoesNotContain(line, screen);
    }

    private ItemInfoUIBindings Window()
    {
        var uiManager = game.Scene.Root.transform.children.Single(child => child.gameObject.name == "uiManager");
        return uiManager.children.Single().GetComponent<ItemInfoUIBindings>();
    }

    [Fact]
    public void OpensTheWindowForAnItemWhoseDataSetIsFull()
    {
        Lacks(Screen("show 1007"), "itemInfoWindow");
        Has(Screen("show 1001"), "itemInfoWindow scrolled to 1", "titleTextField: Bone & Steel Sword #FF8000");
    }

    [Fact]
    public void WindowIsHiddenUntilLaidOutThenScrolledToTheTopAgainOnResize()
    {
        Run("show 1001", "key escape");
        game.Scene.Slot.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Engine.RunFrame(0.02f);
        Assert.Equal(0, Window().CanvasGroup.alpha);
        Engine.RunFrame(0.02f);
        Assert.Equal(1, Window().CanvasGroup.alpha);
        Window().ScrollRect.verticalNormalizedPosition = 0.3f;
        Has(Screen("resize 800 600"), "itemInfoWindow scrolled to 1");
    }

    [Fact]
    public void ItemDescriptionFillsEverySectionWithAlternatingBackgrounds()
    {
        var screen = Screen("show 1001");
        Has(screen, "(passingIndicator)", "(race1)", "durabilityTextField: Durability 35/50", "itemLevelMinMaxTextField: Level 10-20",
            "quantityTextField: 1500", "coinsTextField: 150", "premiumsTextField: 3", "itemTypeTextField: Sword",
            "cooldownValueTextField: 30 s", "slotTypeTextField: Right hand", "kitTextField: Kit: Nostromo crew",
            "bnschrsTextField: Bonus set: Xenomorph hunter", "expiryTextField: 1d 2h 3m 4s", "propertiesTextField: Sharp / Heavy <2h>",
            "textField: Damage: 12-18", "improvementValueField: +3", "(grade2)", "text: Forged with an", "link: Emerald",
            "inShopTextField: Sold at the armoury", "reasonTextField: Too heavy for you", "buyLimitText: Up to 5 at once",
            "boughtOfLimitText: Bought 4 of 10", "textField: Sword Recipe #00FF00", "textField: Smelter #FFFF00", "label: Rune of Fire");
        Lacks(screen, "(grade1)", "itemLevelTextField", "armbnschrsTextField", "(noPassingIndicator)");
        // Rows: money 0, quantity 1, type 2, cooldown 3, slot 4, kit 5, bonus set 6, expiry 7, sockets 8, rune 9; stats go on from 10.
        Has(screen, "(moneyViewBackground)", "(itemTypeBackground)", "(slotTypeLineBackground)", "(socketsGroupBackground)",
            "(background)\n            textField: Damage");
        Lacks(screen, "(quantityGroupBackground)", "(cooldownBackground)", "(kitTextBackground)", "(expiryTextBackground)",
            "(runeRootBackground)", "(background)\n            textField: Strength");
    }

    [Fact]
    public void SectionsWithoutDataAreHidden()
    {
        var screen = Screen("show 1002");
        Has(screen, "titleTextField: Emerald", "(passingIndicator)", "(race0)");
        Lacks(screen, "durabilityTextField", "itemLevel", "quantityTextField", "coinsTextField", "itemTypeTextField", "cooldown", "slotType",
            "kitTextField", "expiryTextField", "propertiesTextField", "Background", "textField:", "label:", "text:", "reasonTextField",
            "buyLimitText", "boughtOfLimitText", "productField", "[backButton]", "[actionsButton]");
    }

    [Fact]
    public void GiftDescriptionFromAnAllyOrAnEnemy()
    {
        var screen = Screen("show 1005");
        Has(screen, "giftFromAllyField: Dallas", "giftMessageField: Happy birthday!", "(giftMoneyViewBackground)", "premiumsTextField: 2",
            "giftExpiryTextField: 1h", "text: A cake with a candle", "giftInShopTextField: Gift shop");
        Lacks(screen, "giftFromEnemyField", "(giftExpiryTextBackground)", "Indicator", "inShopTextField");
        screen = Screen("show 1006");
        Has(screen, "giftFromEnemyField: Ash", "giftMessageField: Open it", "text: It moves");
        Lacks(screen, "giftFromAllyField", "giftMoneyView", "giftExpiry", "giftInShop");
    }

    [Fact]
    public void LinksLeadToOtherItemsAndBackRetracesThem()
    {
        string Title(string command) => Screen(command).Split('\n').First(line => line.Contains("titleTextField")).Trim();
        Run("show 1001");
        Assert.Equal("titleTextField: Sword Recipe #00FF00", Title("click clickableItemButton 1"));
        Assert.Equal("titleTextField: Emerald #00FF00", Title("click ingredientButton 1"));
        Assert.Equal("titleTextField: Sword Recipe #00FF00", Title("click backButton"));
        Assert.Equal("titleTextField: Bone & Steel Sword #FF8000", Title("click productButton"));
        Assert.Equal("titleTextField: Rune of Fire #FF0000", Title("click runeButton"));
        Assert.Equal("titleTextField: Bone & Steel Sword #FF8000", Title("click backButton"));
        Assert.Equal("titleTextField: Emerald #00FF00", Title("click socketButton"));
        Assert.Equal("titleTextField: Bone & Steel Sword #FF8000", Title("click backButton"));
        Assert.Equal("titleTextField: Emerald #00FF00", Title("click link 1"));
        Assert.Equal("titleTextField: Bone & Steel Sword #FF8000", Title("click backButton"));
        Assert.Equal("titleTextField: Sword Recipe #00FF00", Title("click clickableItemButton 2"));
        Assert.Equal("titleTextField: Bone & Steel Sword #FF8000", Title("click backButton"));
        Assert.Equal("titleTextField: Sword Recipe #00FF00", Title("click backButton"));
        Assert.Equal("titleTextField: Bone & Steel Sword #FF8000", Title("click backButton"));
        Lacks(Screen(), "[backButton]");
    }

    [Fact]
    public void CopiesTheItemLink()
    {
        Has(Run("show 1001", "click copyButton", "clipboard"), "message: Item link copied\nclipboard: <art|1001|Bone &amp; Steel Sword|#FF8000|0|501|42>");
    }

    [Fact]
    public void ActionsButtonFollowsTheRules()
    {
        Has(Run("show 1001", "click actionsButton"), "actions for Bone &amp; Steel Sword: Sharpen, Rename");
        Has(Screen("show 1004"), "[actionsButton]"); // Custom, equipped and can be unequipped
        Lacks(Screen("show 1002"), "[actionsButton]"); // Not custom
        Lacks(Screen("key escape", "hover 1001 0 500", "wait 0.5"), "[actionsButton]"); // The hint
    }

    [Fact]
    public void OutsideLinksOpenAbilityAvatarAndSetPages()
    {
        Assert.Equal("ability info: 77\nability info: 77\nimage shown: http://localhost:8080/avatars/ripley.png\n" +
                     "browser opens http://localhost:8080/info/bsinfo.php?id=7\nbrowser opens http://localhost:8080/info/bonuschrsinfo.php?id=9\n",
            Run("show 1001", "click statBarButton", "click link 2", "click link 3", "click kitButton", "click bnschrsButton"));
    }

    [Fact]
    public void HintAppearsAfterADelayFadesInAndFollowsTheMouseInsideTheScreen()
    {
        Lacks(Screen("hover 1001 1100 100", "wait 0.1"), "hint");
        Has(Screen("wait 0.1"), "hint alpha 0.", "itemInfoRoot at (980, 400)", "titleTextField: Bone & Steel Sword");
        var screen = Screen("wait 0.3", "mouse 100 800");
        Lacks(screen, "hint alpha");
        Has(screen, "itemInfoRoot at (100, 720)");
        Has(Screen("leave", "wait 0.1"), "hint alpha 0.");
        Lacks(Screen("wait 0.2"), "itemInfoRoot");
    }

    [Theory]
    [InlineData("show 1002")]
    [InlineData("focus off")]
    [InlineData("pause")]
    public void HintClosesWhenAUiOpensOrTheGameLosesFocusOrPauses(string command)
    {
        Has(Screen("hover 1001 0 500", "wait 0.6"), "itemInfoRoot");
        Lacks(Screen(command, "wait 0.3"), "itemInfoRoot");
    }

    [Fact]
    public void HintIsOffInTouchMode()
    {
        game = new Game(Path.Combine(AppContext.BaseDirectory, "catalogue.json"), true);
        Lacks(Screen("hover 1001 0 500", "wait 0.6"), "itemInfoRoot");
    }

    [Fact]
    public void EscapeClosesTheWindow()
    {
        Lacks(Screen("show 1001", "key escape"), "itemInfoWindow");
    }

    [Fact]
    public void SocketAndRunePicturesArriveAndExpiriesAreLocalized()
    {
        Has(Screen("show 1001"), "(frontImage: emerald.png)\n              (backImage: socket.png)\n              label: Emerald (bold)\n                expiration: 2h 5m",
            "(backImage: socket.png)\n              label: Empty socket", "(frontImage: fire_rune.png)\n            (backImage: rune_frame.png)",
            "label: Rune of Fire\n              expiration: 1d 1h");
    }

    [Fact]
    public void IngredientWaitsForLocalization()
    {
        Run("show 1003", "key escape");
        game.Scene.Slot.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Engine.RunFrame(0.02f);
        Assert.Equal(new[] { "itemInfo.ingredient", "itemInfo.ingredient" }, Texts(Window().transform).Where(text => text.Contains("ingredient")));
        Engine.RunFrame(0.02f);
        Assert.Contains("<color=#00FF00>Emerald</color> x3", Texts(Window().transform));
    }

    private static IEnumerable<string> Texts(Transform transform)
    {
        if (!transform.gameObject.activeSelf) return Enumerable.Empty<string>();
        return transform.GetComponents<TextMeshProUGUI>().Select(text => text.text).Concat(transform.children.SelectMany(Texts));
    }

    [Fact]
    public void ADestroyedWindowAskedToShowAnItemSendsABugReport()
    {
        Run("show 1001");
        game.FindButton("clickableItemButton", 1).onClick.Invoke(); // The answer comes after the window is closed
        Has(Run("key escape"), "bug report sent: ItemInfoInner super bug :) / ItemInfoInner super bug :) (critical)");
    }
}
