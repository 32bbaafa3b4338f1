/*
 * Reads console lines until input ends or the game quits, and passes each one to Command, which
 * acts on components of the active scene chosen by its build index. Only an accepted command is
 * followed by Run. Run steps frames until any queued load is done and new objects have started,
 * then prints. If coroutines are still active, it steps until they end and prints again. The quit
 * flag, set by Application.quitting, ends every loop here and stops printing.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the host's part: loads scene 0, turns typed commands into clicks and buttons, runs frames
/// and prints what the screen shows.
/// </summary>
public static class Program
{
    /// <summary>
    /// Checked by every loop and by Print, so a quit button stops frames and output at once.
    /// </summary>
    private static bool quit;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        Scenes.Start();
        // The first Run performs the scene-0 load that Scenes.Start only queued.
        Run();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (!Command(words))
            {
                Console.WriteLine("Not a command of this scene, or a bad number: " + line);
                continue;
            }
            Run();
        }
    }

    /// <summary>
    /// Does what the user's click or key does in the scene shown; false for a command it lacks or a
    /// bad number.
    /// </summary>
    private static bool Command(string[] words)
    {
        var scene = SceneManager.GetActiveScene().buildIndex;
        // Each later word becomes an int, or -1 if it does not parse: "colour 2 x" gives [2, -1],
        // which fails the checks that start at 1.
        var numbers = words.Skip(1).Select(w => int.TryParse(w, out var n) ? n : -1).ToArray();
        // A case whose when clause fails passes to the next, so a command typed in the wrong scene
        // reaches default.
        switch (words[0])
        {
            case "players" when scene == 0 && words.Length == 2:
                // Matches the option text exactly: "players 3" selects index 2, then the menu's
                // handler is called as a dropdown change would call it.
                var index = Scenes.menu.playerCountDropdown.options.FindIndex(o => o.text == words[1]);
                if (index < 0)
                {
                    return false;
                }
                Scenes.menu.playerCountDropdown.value = index;
                Scenes.menu.OnPlayerNumberChange();
                return true;
            case "name" when scene == 0 && Panel(numbers) is PlayerSelectionScript named:
                // The name is the words from the third on, joined by single spaces: "name 1 Ann
                // Lee" sets "Ann Lee", and "name 1" sets an empty name.
                named.inputFieldName.text = string.Join(" ", words.Skip(2));
                return true;
            // Colour counts from 1: "colour 2 3" sets panel 2 to index 2, Green.
            case "colour" when scene == 0 && words.Length == 3 && Panel(numbers) is PlayerSelectionScript coloured
                    && numbers[1] >= 1 && numbers[1] <= coloured.dropdownColor.options.Count:
                coloured.dropdownColor.value = numbers[1] - 1;
                return true;
            case "play" when scene == 0:
                Scenes.menu.OnPlayButtonClick();
                return true;
            case "click" when scene == 1 && words.Length == 3:
                // The card's position must equal the two integers exactly; SendMessage then runs
                // OnMouseDown as a click would.
                var card = CardManager.instance.cards.FirstOrDefault(c => c.onTable && c.position.x == numbers[0] && c.position.y == numbers[1]);
                card?.gameObject.SendMessage("OnMouseDown");
                return card != null;
            case "reset" when scene == 2:
                Scenes.endCanvas.OnResetStatisticClick();
                return true;
            case "quit" when scene == 0:
                Scenes.menu.OnQuitButtonClick();
                return true;
            case "quit" when scene == 1:
                Scenes.gameCanvas.OnQuitButtonClick();
                return true;
            case "quit" when scene == 2:
                Scenes.endCanvas.OnQuitButtonClick();
                return true;
            case "esc":
                // The button reads as down only in the next frame, since Frame clears pressed
                // buttons at its end.
                Input.PressButton("Cancel");
                return true;
            case "wait" when words.Length == 2 && float.TryParse(words[1], out var seconds) && seconds >= 0f:
                // At 0.02 seconds a frame, "wait 1" runs about 50 frames and "wait 0" runs none.
                for (var until = Time.time + seconds; Time.time < until && !quit;)
                {
                    Engine.Frame();
                }
                return true;
            default:
                return false;
        }
    }

    // Shown panel by its number from 1
    private static PlayerSelectionScript Panel(int[] numbers)
    {
        var panels = Scenes.menu.playerSelections;
        // A hidden panel also gives null: with two players, "name 3 Bo" reaches default.
        return numbers.Length > 0 && numbers[0] >= 1 && numbers[0] <= panels.Count && panels[numbers[0] - 1].gameObject.activeSelf ? panels[numbers[0] - 1] : null;
    }

    /// <summary>
    /// Runs a frame, with a scene load and its first frame, and prints the screen; while coroutines
    /// run, runs frames until they end and prints it again.
    /// </summary>
    private static void Run()
    {
        // Repeats while a load is queued or an enabled component of an active object has not
        // started, so a new scene's Start has run before printing.
        do
        {
            Engine.Frame();
        } while (Engine.loading && !quit);
        Print();
        if (!Engine.busy)
        {
            return;
        }
        while (Engine.busy && !quit)
        {
            Engine.Frame();
        }
        Print();
    }

    // Stands in for the renderer: reads what the components show
    private static void Print()
    {
        if (quit)
        {
            return;
        }
        switch (SceneManager.GetActiveScene().buildIndex)
        {
            case 0:
                var dropdown = Scenes.menu.playerCountDropdown;
                Console.WriteLine("== Menu. Players: " + dropdown.options[dropdown.value].text);
                for (int i = 0; i < Scenes.menu.playerSelections.Count; i++)
                {
                    var panel = Scenes.menu.playerSelections[i];
                    if (panel.gameObject.activeSelf)
                    {
                        Console.WriteLine($"  {i + 1}: name \"{panel.inputFieldName.text}\", colour {panel.dropdownColor.options[panel.dropdownColor.value].text}");
                    }
                }
                break;
            case 1:
                Console.WriteLine($"== Game. Background: {BackroundScript.instance.backroundImage.sprite.name}, music: {SoundManager.instance.audioSource.clip.name}");
                foreach (var player in PlayerManagerScript.instance.players)
                {
                    // The player on turn is known only by a highlight exactly equal to
                    // Color.green.
                    var onTurn = player.activeImage.color.Equals(Color.green) ? "  <- on turn" : string.Empty;
                    Console.WriteLine($"  {player.nameText.text,-10} {player.pairsText.text}, moves: {player.movesCount}{onTurn}");
                }
                var cards = CardManager.instance.cards.Where(c => c.onTable).ToList();
                // The side counts taken cards too: 9 cards give 3 and 10 give 4. Rows print from
                // the top y down, and empty places show ".".
                var side = Mathf.CeilToInt(Mathf.Sqrt(CardManager.instance.cards.Count));
                Console.WriteLine("  row\\col " + string.Concat(Enumerable.Range(0, side).Select(x => $"{x,-10}")));
                for (int y = side - 1; y >= 0; y--)
                {
                    var row = Enumerable.Range(0, side).Select(x => cards.FirstOrDefault(c => c.position.x == x && c.position.y == y)?.spriteRenderer.sprite.name ?? ".");
                    Console.WriteLine($"  {y,-7} " + string.Concat(row.Select(name => $"{name,-10}")));
                }
                break;
            case 2:
                Console.WriteLine("== Results");
                foreach (var panel in Scenes.endCanvas.playerEnds.Where(p => p.gameObject.activeSelf))
                {
                    var place = panel.transform.localPosition;
                    Console.WriteLine($"  {panel.winText.text,-9} {panel.playerNameText.text,-10} {panel.figureImage.sprite.name,-14} pairs: {panel.pairsCountText.text}, at ({place.x}, {place.y})");
                }
                Console.WriteLine("  " + Scenes.endCanvas.bestPlayerText.text);
                break;
        }
    }
}
