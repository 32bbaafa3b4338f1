using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Card that swaps by king moves: any of the up to eight neighbouring cells.
/// </summary>
public class KingScript : CardScript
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
    /// Возвращает карты, на которые можно перемещать
    /// </summary>
    /// <param name="pairCard">Карта пары</param>
    /// <param name="used">Карта ранее выбранная для перемещения</param>
    public override List<CardScript> GetPossibleChanges(CardScript pairCard, CardScript used = null)
    {
        //Получаем карты на поле кроме себя, парной карты и использованной карты
        return CardManager.instance.cards.Where(c => c != this && c.onTable && c != pairCard && c != used)
            //Отобрали только подходящие по правилам хода короля
            .Where(c => Mathf.Abs(c.position.x - position.x) <= 1 && Mathf.Abs(c.position.y - position.y) <= 1)
            .ToList();
    }
}
