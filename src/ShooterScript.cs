using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Card that swaps along both diagonals, like a bishop.
/// </summary>
public class ShooterScript : CardScript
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
    /// Uses the same diagonal tests as the queen, with no row or column moves.
    /// </summary>
    public override List<CardScript> GetPossibleChanges(CardScript pairCard, CardScript used = null)
    {
        //Получаем карты на поле кроме себя, парной карты и использованной карты
        return CardManager.instance.cards.Where(c => c != this && c.onTable && c != pairCard && c != used)
            //Отобрали только подходящие по правилам хода слона
            .Where(c => c.position.x - c.position.y == position.x - position.y
            || c.position.x + c.position.y == position.x + position.y)
            .ToList();
    }
}
