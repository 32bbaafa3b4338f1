using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One player's panel and figure: pair and move counters, the active highlight, and where won cards
/// land.
/// </summary>
public class PlayerController : MonoBehaviour
{
    //Псевдо позиция для первой карты
    public Vector2 firstCardPosition;
    //Псевдо позиция для второй карты
    public Vector2 secondCardPosition;
    //Ссылка на текст имени игрока
    public TextMeshProUGUI nameText;
    //Ссылка на отображение пар
    public TextMeshProUGUI pairsText;
    //Ссылка на спрайт показывающий, активный ли игрок
    public Image activeImage;
    //Ссылка на спрайт фигуры игрока
    public SpriteRenderer figureSR;
    //Ссылка на спрайт тени фигуры игрока
    public SpriteRenderer figureShadeSR;
    //Счетчик пар игрока
    public int pairsCount;
    //Счетчик ходов игрока
    public int movesCount;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Получает карты
    /// </summary>
    /// <param name="firstCard">Первая карта</param>
    /// <param name="secondCard">Вторая карта</param>
    public void GetCards(CardScript firstCard, CardScript secondCard)
    {
        //Перемещаем карты к себе в зоне прихода
        CardManager.instance.MoveCardToPlayer(firstCard, (Vector2)transform.position + firstCardPosition, 105 + pairsCount * 10);
        // Each pair goes 10 sorting orders above the last, the first card 5 above the second; pair
        // 0 uses 105 and 100, pair 1 uses 115 and 110.
        CardManager.instance.MoveCardToPlayer(secondCard, (Vector2)transform.position + secondCardPosition, 100 + pairsCount * 10);
    }

    /// <summary>
    /// Добавляет пару
    /// </summary>
    public void AddPair()
    {
        //Добавляем
        pairsCount++;
        //Устанавливаем
        pairsText.text = "Pairs: " + pairsCount;
    }

    /// <summary>
    /// Добавляет 1 ход в подсчет ходов
    /// </summary>
    public void AddMove()
    {
        // Counted once per checked pair of cards; the single-player best score uses it.
        movesCount++;
    }

    /// <summary>
    /// Устанавливает имя игрока
    /// </summary>
    /// <param name="playerName">Имя игрока</param>
    public void SetName(string playerName)
    {
        nameText.text = playerName;
    }

    /// <summary>
    /// Устанавливает текущим игроком
    /// </summary>
    public void SetActive()
    {
        //Устанавливаем, что игрок активен, меняя цвет
        activeImage.color = Color.green;
        // Shadow shows at 75% alpha for the active player and is hidden otherwise.
        figureShadeSR.color = new Color(1f, 1f, 1f, 0.75f);

        //Указываем ссылку, кто активный игрок
        PlayerManagerScript.instance.activePlayer = this;
    }

    /// <summary>
    /// Устанавливает неактивным игроком
    /// </summary>
    public void SetUnactive()
    {
        //Устанавливаем, что игрок не активен, меняя цвет
        activeImage.color = Color.white;
        figureShadeSR.color = new Color(1f, 1f, 1f, 0f);
    }
}
