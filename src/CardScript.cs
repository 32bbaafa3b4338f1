using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base card: shows and hides its face, reports clicks to CardManager, and by default offers no
/// cards to swap with.
/// </summary>
public class CardScript : MonoBehaviour
{
    //Обратная сторона карты
    public Sprite reverseSprite;
    //Лицевая сторона карты
    public Sprite averseSprite;
    //Номер карт
    public int cardNumber = 1;
    //Рендерер карты
    public SpriteRenderer spriteRenderer;
    //Карта на игровом поле
    public bool onTable = true;
    //Позиция на игровом поле
    public Vector2 position;
    //Аниматор
    public Animator animator;


    // Start is called before the first frame update
    void Start()
    {
        // The renderer is fetched in Start and overwrites any reference set in the inspector.
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Needs a 2D collider on the card for mouse clicks to arrive here.
    /// </summary>
    private void OnMouseDown()
    {
        CardManager.instance.SelectCard(this);
    }

    /// <summary>
    /// Открывает лицевую сторону карты
    /// </summary>
    public virtual void ShowCard()
    {
        //Переключение картинки
        spriteRenderer.sprite = averseSprite;

        //Если есть аниматор то запустим
        if (animator != null)
        {
            // The animator runs only while the face is shown; HideCard and StopAnimator turn it
            // off again.
            animator.enabled = true;
        }
    }

    /// <summary>
    /// Закрывает лицевую сторону карты
    /// </summary>
    public void HideCard()
    {
        //Если есть аниматор то остановим
        if (animator != null)
        {
            animator.enabled = false;
        }

        //Переключение картинки
        spriteRenderer.sprite = reverseSprite;
    }

    /// <summary>
    /// Устанавливает значение слоя для карты
    /// </summary>
    /// <param name="order">Слой</param>
    public void SetSpriteSortingOrder(int order)
    {
        spriteRenderer.sortingOrder = order;
    }

    /// <summary>
    /// Получает список карт для возможного перемещения
    /// </summary>
    /// <param name="pairCard">Карта, которая является парой</param>
    /// <param name="used">Ранее выбранная карта на перемещение</param>
    public virtual List<CardScript> GetPossibleChanges(CardScript pairCard, CardScript used = null)
    {
        // Default of no swap targets means an unmatched plain card stays put.
        return new List<CardScript>();
    }

    /// <summary>
    /// Останавливает аниматор карты
    /// </summary>
    public void StopAnimator()
    {
        //Если есть аниматор - останавливаем
        if (animator != null)
        {
            // Disabling the animator leaves its last frame, so the face sprite is set again after
            // it.
            animator.enabled = false;
        }

        //Включаем лицевую сторону
        spriteRenderer.sprite = averseSprite;
    }

}
