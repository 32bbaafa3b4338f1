using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The engine's state is static: one test at a time
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh world, through the example's scenes, and plays as the user would.
/// </summary>
public static class World
{
    public static void Start()
    {
        Engine.Reset();
        Singleton.instance = null;
        Scenes.Start();
        Settle();
    }

    // Frames until loads and coroutines are done
    public static void Settle()
    {
        do
        {
            Engine.Frame();
        } while (Engine.busy);
    }

    // Picks the players on the menu and presses Play
    public static void Game(params string[] names)
    {
        Start();
        Scenes.menu.playerCountDropdown.value = names.Length - 1;
        Scenes.menu.OnPlayerNumberChange();
        for (int i = 0; i < names.Length; i++)
        {
            Scenes.menu.playerSelections[i].inputFieldName.text = names[i];
        }
        Scenes.menu.OnPlayButtonClick();
        Settle();
    }

    public static List<CardScript> Cards<T>() where T : CardScript
    {
        return CardManager.instance.cards.Where(c => c.GetType() == typeof(T)).ToList();
    }

    public static CardScript At(float x, float y)
    {
        return CardManager.instance.cards.Single(c => c.onTable && c.position.x == x && c.position.y == y);
    }

    // A mouse click on the card, then one frame
    public static void Click(CardScript card)
    {
        card.gameObject.SendMessage("OnMouseDown");
        Engine.Frame();
    }

    public static void Turn(CardScript first, CardScript second)
    {
        Click(first);
        Click(second);
        Settle();
    }
}
