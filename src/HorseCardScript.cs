using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Card that swaps by knight moves on the grid.
/// </summary>
public class HorseCardScript : CardScript
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Targets differ by 2 in one grid axis and 1 in the other; empty cells have no card, so fewer
    /// targets near edges.
    /// </summary>
    public override List<CardScript> GetPossibleChanges(CardScript pairCard, CardScript used = null)
    {
        //Получаем карты на поле кроме себя, парной карты и использованной карты
        return CardManager.instance.cards.Where(c => c != this && c.onTable && c != pairCard && c != used)
            //Отобрали только подходящие по правилам хода коня
            .Where(c => (Mathf.Abs(c.position.x - position.x) == 2 && Mathf.Abs(c.position.y - position.y) == 1)
            || (Mathf.Abs(c.position.x - position.x) == 1 && Mathf.Abs(c.position.y - position.y) == 2))
            .ToList();
    }
}
