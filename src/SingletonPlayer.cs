using UnityEngine;

/// <summary>
/// A stored player that survives scene loads inside Singleton.
/// </summary>
public class SingletonPlayer
{
    //Имя игрока
    public string playerName;
    //Фигура игрока
    public Sprite sprite;
    //Количество пар
    public int cardsCount;
    //Количество ходов
    public int moves;
}
