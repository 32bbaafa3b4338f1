using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Card that swaps along its row or column, like a rook.
/// </summary>
public class TowerScript : CardScript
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
    /// Any card in the same grid row or column counts, at any distance.
    /// </summary>
    public override List<CardScript> GetPossibleChanges(CardScript pairCard, CardScript used = null)
    {
        //Получаем карты на поле кроме себя, парной карты и использованной карты
        return CardManager.instance.cards.Where(c => c != this && c.onTable && c != pairCard && c != used)
            //Отобрали только подходящие по правилам хода ладьи
            .Where(c => c.position.x == position.x || c.position.y == position.y)
            .ToList();
    }
}
