using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Card that swaps along rows, columns and both diagonals, like a queen.
/// </summary>
public class QueenCardScript : CardScript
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
    /// Equal x minus y means the same falling diagonal, equal x plus y the same rising one;
    /// blocking cards are not checked, so any distance counts.
    /// </summary>
    public override List<CardScript> GetPossibleChanges(CardScript pairCard, CardScript used = null)
    {
        //Получаем карты на поле кроме себя, парной карты и использованной карты
        return CardManager.instance.cards.Where(c => c != this && c.onTable && c != pairCard && c != used)
            //Отобрали только подходящие по правилам хода ферзя
            .Where(c => c.position.x == position.x || c.position.y == position.y
            || c.position.x - c.position.y == position.x - position.y
            || c.position.x + c.position.y == position.x + position.y)
            .ToList();
    }
}
