// Unity's part and no more: the scene, the player's input as commands, the frames after each, and what the
// screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks;
using Nostromo.Code.Modules.UI.ItemWorks.Item;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drives the built Scene from text commands, one per line of standard input, and prints what a
/// player would see. Do splits a command into words and acts on the first word. It can click or
/// hover the slot or a named button, move the mouse, resize the screen, send focus or pause
/// messages, or print. It then always advances the engine by fixed 0.02 s frames. PutInSlot loads
/// an item model through the scene's IItemsInfoProvider before the slot is touched. Visible walks
/// the tree depth-first, dropping inactive and fully transparent branches, and feeds both
/// FindButton and PrintScreen.
/// </summary>
internal class Game
{
    /// <summary>
    /// Seconds per simulated frame, so 50 frames make one simulated second.
    /// </summary>
    private const float FrameTime = 0.02f;
    /// <summary>
    /// Frames run after construction and after each command unless wait overrides the count: 5 ×
    /// 0.02 = 0.1 s of simulated time.
    /// </summary>
    private const int FramesAfterCommand = 5;

    internal Game(string cataloguePath, bool touchMode)
    {
        Scene = new Scene(cataloguePath, touchMode);
        // Lets the new scene run its first frames before any command arrives.
        RunFrames(FramesAfterCommand);
    }

    internal Scene Scene { get; }

    private static void Main(string[] args)
    {
        // The catalogue path is the first argument not starting with "--", and First throws when
        // there is none. "--touch" anywhere in the arguments switches on touch mode.
        var game = new Game(args.First(arg => !arg.StartsWith("--")), args.Contains("--touch"));
        for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
        {
            // Blank lines are skipped, since splitting one would leave no first word to switch on.
            if (line.Trim() != "") game.Do(line.Trim());
        }
    }

    internal void Do(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture, so "0.5" parses the same whatever the machine's locale.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        var frames = FramesAfterCommand;
        switch (words[0])
        {
            case "show":
                // "show 42" assigns the model for articule 42 to the slot, then clicks the slot's
                // button, whose listener calls ItemInfoUIInvoker.ShowInfo. The click waits inside
                // the fetch callback, so it never comes before the model is set.
                PutInSlot(words[1], () => Scene.Slot.GetComponent<Button>().onClick.Invoke());
                break;
            case "hover":
                // "hover 42 100 200" puts the mouse at (100, 200) before the enter event fires, so
                // code reacting to it reads the new position.
                Input.mousePosition = new Vector3(Number(2), Number(3));
                PutInSlot(words[1], () => Scene.Slot.GetComponent<IPointerEnterHandler>().OnPointerEnter(new PointerEventData()));
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(1), Number(2));
                break;
            case "leave":
                // Exit leaves the slot's model in place.
                Scene.Slot.GetComponent<IPointerExitHandler>().OnPointerExit(new PointerEventData());
                break;
            case "click":
                // The optional third word is a 1-based index among visible buttons of that name;
                // without it the first match is taken.
                var button = FindButton(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
                // When no button is found, the message repeats the command after its first six
                // characters, "click "; e.g. "click backButton 2" prints "no button backButton 2
                // on the screen".
                if (button != null) button.onClick.Invoke();
                else Console.WriteLine($"no button {command.Substring(6)} on the screen");
                break;
            // Escape is the only key understood; "key" with any other word falls through to the
            // unknown-command message.
            case "key" when words[1] == "escape":
                Input.keysDown.Add(KeyCode.Escape);
                break;
            case "focus" when words[1] == "off":
                // Only "focus off" is handled, broadcast as OnApplicationFocus with false.
                Engine.Broadcast("OnApplicationFocus", false);
                break;
            case "pause":
                Engine.Broadcast("OnApplicationPause", true);
                break;
            case "resize":
                (Screen.width, Screen.height) = (int.Parse(words[1]), int.Parse(words[2]));
                // The screen size changes before the broadcast, so its receivers read the new
                // width and height.
                Engine.Broadcast("OnRectTransformDimensionsChange");
                break;
            case "wait":
                // Replaces the default frame count rather than adding to it: "wait 1" gives 1 /
                // 0.02 = 50 frames.
                frames = (int)Math.Round(Number(1) / FrameTime);
                break;
            case "screen":
                PrintScreen();
                break;
            case "clipboard":
                Console.WriteLine("clipboard: " + GUIUtility.systemCopyBuffer);
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
        // Runs after every command, unknown ones and printing included, so "screen" shows the
        // state left by the previous command's frames.
        RunFrames(frames);
    }

    // The Nth visible button of that name.
    internal Button FindButton(string name, int index)
    {
        // Counting follows Visible's order, parent before children. An index of 0 or less acts as
        // 1 because Skip ignores non-positive counts, and null comes back when too few buttons
        // match.
        return Visible(Scene.Root, 0).Select(seen => seen.gameObject.GetComponent<Button>())
            .Where(button => button != null && button.gameObject.name == name).Skip(index - 1).FirstOrDefault();
    }

    private void PutInSlot(string articuleId, Action then)
    {
        // The articule id is parsed as a long, and only the first returned model is used; First
        // throws on an empty list. The action runs only inside the callback, after the model is
        // assigned.
        Scene.Ask<IItemsInfoProvider>().FetchItemModelsForItemArticuleIds(new[] { long.Parse(articuleId) }, models =>
        {
            Scene.Slot.GetComponent<ItemView>().Model = models.First();
            then();
        });
    }

    private static void RunFrames(int count)
    {
        // The step is fixed, so simulated time is count × 0.02 s however long the frames really
        // take.
        for (var i = 0; i < count; i++) Engine.RunFrame(FrameTime);
    }

    // Every visible text, picture and button, indented by hierarchy.
    private void PrintScreen()
    {
        foreach (var (gameObject, depth) in Visible(Scene.Root, 0))
        {
            // Two spaces per level below the root, which has depth 0.
            var pad = new string(' ', depth * 2);
            var group = gameObject.GetComponent<CanvasGroup>();
            var position = ((RectTransform)gameObject.transform).anchoredPosition;
            // Groups with alpha 0 or below never reach here, since Visible drops them; partial
            // alphas print with two decimals, e.g. "window alpha 0.50".
            if (group != null && group.alpha < 1) Console.WriteLine($"{pad}{gameObject.name} alpha {group.alpha:0.00}");
            // Only non-zero anchored positions are printed.
            if (position.x != 0 || position.y != 0) Console.WriteLine($"{pad}{gameObject.name} at ({position.x}, {position.y})");
            if (gameObject.GetComponent<Button>() != null) Console.WriteLine($"{pad}[{gameObject.name}]");
            // A disabled RawImage prints nothing; an enabled one adds its texture name when a
            // texture is set.
            if (gameObject.GetComponent<RawImage>() is { enabled: true } picture)
            {
                Console.WriteLine($"{pad}({gameObject.name}{(picture.texture != null ? ": " + picture.texture.name : "")})");
            }
            if (gameObject.GetComponent<ScrollRect>() is { } scrollRect)
            {
                Console.WriteLine($"{pad}{gameObject.name} scrolled to {scrollRect.verticalNormalizedPosition}");
            }
            // Empty texts are skipped. Line breaks print as " / ", the colour appears as hex only
            // when it is not white, and "(bold)" appears only when the style is exactly Bold. A
            // bold red "Axe" on titleTextField prints "titleTextField: Axe #FF0000 (bold)".
            if (gameObject.GetComponent<TextMeshProUGUI>() is { text.Length: > 0 } text)
            {
                var color = ColorUtility.ToHtmlStringRGB(text.color);
                Console.WriteLine($"{pad}{gameObject.name}: {text.text.Replace("\n", " / ")}" +
                                  (color != "FFFFFF" ? " #" + color : "") + (text.fontStyle == FontStyles.Bold ? " (bold)" : ""));
            }
        }
    }

    private static IEnumerable<(GameObject gameObject, int depth)> Visible(GameObject gameObject, int depth)
    {
        // activeSelf suffices because an inactive parent stops the recursion before its children
        // are reached. This is how the inactive "prefabs" holders hide their prefabs.
        if (!gameObject.activeSelf || gameObject.GetComponent<CanvasGroup>() is { alpha: <= 0 }) return Enumerable.Empty<(GameObject, int)>();
        // Yields the object first, then each child's whole subtree in transform order.
        return new[] { (gameObject, depth) }.Concat(gameObject.transform.children.ToList().SelectMany(child => Visible(child.gameObject, depth + 1)));
    }
}
