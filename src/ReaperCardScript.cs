using UnityEngine;

/// <summary>
/// Card that, when turned, gives every card on the table a new back.
/// </summary>
public class ReaperCardScript : CardScript
{
    //Новая обратная сторона
    public Sprite newReverseSprite;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs after base.ShowCard, so this card has already shown its face and is left as is.
    /// </summary>
    public override void ShowCard()
    {
        //Выполняем корневой метод
        base.ShowCard();

        //Устанавливаем новую обратную сторону
        CardManager.instance.ChangeAllReverses(newReverseSprite);
    }
}
