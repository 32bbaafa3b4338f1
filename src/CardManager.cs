using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds two copies of each prefab, shuffles them onto a square grid and runs the turn flow of
/// picking two cards and checking them.
/// </summary>
public class CardManager : MonoBehaviour
{
    public static CardManager instance;

    public List<GameObject> cardPrefabs = new List<GameObject>();
    public List<CardScript> cards = new List<CardScript>();

    public float size = 1f;

    public CardScript firstSelectedCard;
    public CardScript secondSelectedCard;

    //Время движения карты без анимации
    public float cardMoveDurration = 1f;
    //Время задержки при двух одинаковых карт
    public float cardWaitTime = 1f;
    //Время задержки при двух разных карт
    public float cardWaitTimeForDifferent = 1f;

    // Start is called before the first frame update
    void Start()
    {
        // Set in Start; cards and players reach this static, so nothing may call it before this
        // Start runs.
        instance = this;

        //Создает карты
        CreateCards();
        //Перетасовывает карты и размещает
        ShuffleAndPlaceCards();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Создает карты
    /// </summary>
    private void CreateCards()
    {
        // Pair numbers start at 1 and go up per prefab, so two cards match only when they came
        // from the same prefab.
        int cardNumber = 1;

        //Прогоняем все префабы
        foreach (var prefab in cardPrefabs)
        {
            //Создаем 2 копии префаба
            var cardObject = Instantiate(prefab, transform);
            var cardObjectPair = Instantiate(prefab, transform);

            //Получаем скрипт карты
            var card = cardObject.GetComponent<CardScript>();
            var cardPair = cardObjectPair.GetComponent<CardScript>();

            //Обоим присваиваем номер карты и добавляем в список
            card.cardNumber = cardNumber;
            cardPair.cardNumber = cardNumber;

            // With 3 prefabs the six cards get numbers 1,1,2,2,3,3.
            cardNumber++;

            cards.Add(card);
            cards.Add(cardPair);
        }
    }

    /// <summary>
    /// Перетасовывает и размещает карты на игровом поле
    /// </summary>
    private void ShuffleAndPlaceCards()
    {
        //Создаем список для перетасовывания
        List<CardScript> shuffleCards = new List<CardScript>();

        //Перемещаем всем сначала в этот список
        foreach (var card in cards)
        {
            // Copy first so cards can be cleared and refilled in random order.
            shuffleCards.Add(card);
        }
        //Очищаем основной список
        cards.Clear();

        //Пока есть элементы в списке перетасовывания
        while (shuffleCards.Any())
        {
            //Выбираем произвольным образом индекс
            var index = UnityEngine.Random.Range(0, shuffleCards.Count);
            //Добавляем в основной список
            cards.Add(shuffleCards[index]);
            //Удаляем из списка
            shuffleCards.RemoveAt(index);
        }

        //Определяем сторону попдя
        var side = Mathf.CeilToInt(Mathf.Sqrt(cards.Count));

        //Считаем карты
        for (int x = 0; x < side; x++)
        {
            // Grid side is the ceiling of the square root; 10 cards give side 4, filling 10 of 16
            // cells column by column and leaving the rest empty.
            for (int y = 0; y < side; y++)
            {
                //Если есть карта для данной ячейки полдя
                if (cards.Count > x * side + y)
                {
                    //Помещаем карту в нужную возицию
                    cards[x * side + y].transform.position = new Vector3((x- (side - 1) / 2f) * size, (y - (side - 1) / 2f) * size);
                    //Устанавливаем, что карта на игровом поле
                    cards[x * side + y].onTable = true;
                    //Устанавливаем положение для карты
                    cards[x * side + y].position = new Vector2(x, y);
                }
            }
        }
    }

    /// <summary>
    /// Выбирает карточку
    /// </summary>
    /// <param name="card">Выбранная карта</param>
    public void SelectCard(CardScript card)
    {
        //Если первая карта не выбрана - выбираем ее
        if (firstSelectedCard == null)
        {
            // A third click while the check runs is ignored, because both fields stay set until
            // the coroutine clears them.
            firstSelectedCard = card;
            card.ShowCard();
        }
        //Если вторая не выбрана и выбрана не первая карта - выбираем ее
        else if (secondSelectedCard == null && card != firstSelectedCard)
        {
            // Clicking the first card again does not count as the second pick.
            secondSelectedCard = card;
            card.ShowCard();

            //Запускаем проверку на пару
            StartCoroutine(CheckSelectedCards());
        }
    }

    /// <summary>
    /// Проверяет на пар выбранных карт
    /// </summary>
    private IEnumerator CheckSelectedCards()
    {
        //Подождем немного
        yield return new WaitForSeconds(cardWaitTime);
        
        //Если карты выбраны
        if (firstSelectedCard != null && secondSelectedCard != null)
        {
            // A move is counted for every checked pair, matched or not, before the outcome is
            // known.
            var playerController = PlayerManagerScript.instance.activePlayer;
            playerController.AddMove();

            //Если карты одинаковые
            if (firstSelectedCard.cardNumber == secondSelectedCard.cardNumber)
            {
                //Пуск карты активному игроку
                playerController.GetCards(firstSelectedCard, secondSelectedCard);

                //Подождем пока карты дойдут
                yield return new WaitForSeconds(cardMoveDurration);

                //Отключаем анимации у карт
                firstSelectedCard.StopAnimator();
                // Cards stay animated until they arrive at the player, then are frozen on their
                // face.
                secondSelectedCard.StopAnimator();

                //Добавляем пару игроку
                playerController.AddPair();

                //Проверяем, если это последняя пара
                CheckLastCard();
            }
            //Если не совпало
            else
            {
                //Подождем
                yield return new WaitForSeconds(cardWaitTimeForDifferent);

                //Вычисляем возможные перемещения для первой карты
                var possibles = firstSelectedCard.GetPossibleChanges(secondSelectedCard);
                // Only cards whose GetPossibleChanges is overridden (chess pieces) yield targets;
                // a plain card returns an empty list and does not move.
                CardScript firstSwitch = null;
                //Если есть возможные перемещения
                if (possibles.Any())
                {
                    //Выбираем карту для обмена с первой картой
                    firstSwitch = possibles[UnityEngine.Random.Range(0, possibles.Count)];
                }

                //Вычисляем возможные перемещения для второй карты
                possibles = secondSelectedCard.GetPossibleChanges(firstSelectedCard, firstSwitch);
                CardScript secondSwitch = null;
                //Если есть возможные перемещения
                if (possibles.Any())
                {
                    //Выбираем карту для обмена со второй картой
                    secondSwitch = possibles[UnityEngine.Random.Range(0, possibles.Count)];
                }

                //Если есть возможные перемещения
                if (firstSwitch != null || secondSwitch != null)
                {
                    //Перемещаем первую если возможно
                    if (firstSwitch != null)
                    {
                        // Sorting orders 30 and 50, with partners 10 lower each, keep the two
                        // moving pairs drawn in a fixed order above the table.
                        SwitchCardsPosition(firstSelectedCard, firstSwitch, 30);
                    }
                    //Перемещаем вторую если возможно
                    if (secondSwitch != null)
                    {
                        SwitchCardsPosition(secondSelectedCard, secondSwitch, 50);
                    }

                    //Подождем пока карты перемещаются
                    yield return new WaitForSeconds(cardMoveDurration);

                    //Подождем немного
                    yield return new WaitForSeconds(cardWaitTimeForDifferent);
                }

                //Перевернем выбранные карты
                firstSelectedCard.HideCard();
                // Cards are hidden only after the swap, so players see where the turned cards
                // went.
                secondSelectedCard.HideCard();

                //Переходим на следующего игрока
                PlayerManagerScript.instance.NextPlayer();
            }
        }

        //Очищаем выбранные карты
        firstSelectedCard = null;
        // Cleared on every path, including a match, so the next pick starts fresh.
        secondSelectedCard = null;
    }

    /// <summary>
    /// Перемещает карту к игроку
    /// </summary>
    /// <param name="card">Перемещаемая карта</param>
    /// <param name="position">Позиция перемещения</param>
    /// <param name="sortingOrder">Слой сортировки</param>
    public void MoveCardToPlayer(CardScript card, Vector2 position, int sortingOrder)
    {
        //Устанавливаем порядок сортирокви
        card.SetSpriteSortingOrder(sortingOrder);
        //Отметим, что карты не на игровом поле
        card.onTable = false;

        //Запуск перемещения
        StartCoroutine(MoveObjectTo(card.GetComponent<Rigidbody2D>(), position, cardMoveDurration));
    }

    /// <summary>
    /// Перемещает объект в определенную точку
    /// </summary>
    /// <param name="rigidbody">Перемещаемые объект</param>
    /// <param name="to">Куда двигаем</param>
    /// <param name="moveDuration">Длительность перемещения</param>
    public static IEnumerator MoveObjectTo(Rigidbody2D rigidbody, Vector2 to, float moveDuration)
    {
        //Определяем откуда перемещаем
        var from = rigidbody.position;

        //Перемещаем с помощью таймера
        for (float time = 0f; time <= moveDuration; time += Time.deltaTime)
        {
            //Устанавливаем координаты объекта по Lerp
            var lerp = Mathf.InverseLerp(0f, moveDuration, time);
            // MovePosition moves through the physics step; the final assignment after the loop
            // snaps to the exact target, because the timer may stop short of 1.
            rigidbody.MovePosition(Vector2.Lerp(from, to, lerp));

            //Ждем
            yield return null;
        }
        //По окончанию устанавливаем расчитанную позицию
        rigidbody.position = to;
    }

    /// <summary>
    /// Меняет местами карты
    /// </summary>
    /// <param name="card1">Первая карта</param>
    /// <param name="card2">Вторая карта</param>
    /// <param name="sortingOrder">На слой сортировки для первой карты</param>
    public void SwitchCardsPosition(CardScript card1, CardScript card2, int sortingOrder)
    {
        //Запуск перемещения
        StartCoroutine(SwitchPositions(card1, card2, sortingOrder, cardMoveDurration));
    }

    /// <summary>
    /// Перемещает 2 карты в позициями местами
    /// </summary>
    /// <param name="card1">Первая карта</param>
    /// <param name="card2">Вторая карта</param>
    /// <param name="sortingOrder">Пордяок слоя сортировки первой карты</param>
    /// <param name="moveDuration">Длительность перемещения в секундах</param>
    public static IEnumerator SwitchPositions(CardScript card1, CardScript card2, int sortingOrder, float moveDuration)
    {
        //Находим Rigidbody карт
        var rigidbody1 = card1.GetComponent<Rigidbody2D>();
        // Both start positions are read before any move, so each card heads to the other's old
        // spot.
        var rigidbody2 = card2.GetComponent<Rigidbody2D>();

        //Позиции карт для двигания
        var from1 = rigidbody1.position;
        var to1 = rigidbody2.position;
        var from2 = rigidbody2.position;
        var to2 = rigidbody1.position;

        //Позиции карт на игровом поле
        var card1Position = card1.position;
        // Grid positions are exchanged only at the end, so move targets computed meanwhile still
        // see the old layout.
        var card2Position = card2.position;

        //Установка слоев сортировки
        card1.SetSpriteSortingOrder(sortingOrder);
        // The partner sits one step of 10 below the moving card.
        card2.SetSpriteSortingOrder(sortingOrder - 10);

        //Перемещение с помощью таймера
        for (float time = 0f; time <= moveDuration; time += Time.deltaTime)
        {
            //Рассчитываем позицию
            var lerp = Mathf.InverseLerp(0f, moveDuration, time);

            //Двигаем карты
            rigidbody1.MovePosition(Vector2.Lerp(from1, to1, lerp));
            rigidbody2.MovePosition(Vector2.Lerp(from2, to2, lerp));

            //Ждем
            yield return null;
        }

        //Устанавливаем позиции карт в конец движения
        rigidbody1.position = to1;
        rigidbody2.position = to2;

        //Меняем позиции карт на игровом поле
        card1.position = card2Position;
        card2.position = card1Position;

        //Сбрасываем порядо сортировки слоя
        card1.SetSpriteSortingOrder(0);
        // Order 0 is the resting level for every card on the table.
        card2.SetSpriteSortingOrder(0);
    }

    /// <summary>
    /// Проверяет, если это последняя карта на поле
    /// </summary>
    public void CheckLastCard()
    {
        //Если нет карт на поле
        if (!cards.Any(c => c.onTable))
        {
            //Устанавливаем счета карт для игроков
            PlayerManagerScript.instance.SetCardsCount();
            //Запускаем конец игры
            StartCoroutine(LoadEndScene());
        }
    }

    /// <summary>
    /// Загружает последнюю сцену
    /// </summary>
    private IEnumerator LoadEndScene()
    {
        //Подождем для красоты
        yield return new WaitForSeconds(0.5f);
        //Грузим сцену
        Singleton.instance.LoadScene("EndScene");
    }

    /// <summary>
    /// Меняет обратную сторону у карт
    /// </summary>
    /// <param name="sprite">Новая сторона</param>
    public void ChangeAllReverses(Sprite sprite)
    {
        //Получаем карты на поле
        foreach (var card in cards.Where(c => c.onTable))
        {
            //Меняем сторону
            card.reverseSprite = sprite;

            //Если карта не активая, то меняем картинку
            if (card != firstSelectedCard && card != secondSelectedCard)
            {
                // Cards lying face up keep their face; they take the new back when they are
                // hidden.
                card.spriteRenderer.sprite = sprite;
            }
        }
    }
}
