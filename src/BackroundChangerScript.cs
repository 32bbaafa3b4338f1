using UnityEngine;

/// <summary>
/// A card that, when turned, sets the background to its own sprite.
/// </summary>
public class BackroundChangerScript : CardScript
{
    //Новый задний фон
    public Sprite newBackround;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Turning this card also replaces the scene background.
    /// </summary>
    public override void ShowCard()
    {
        //Выполняем корневой метод
        base.ShowCard();

        //Меняем задний фон
        BackroundScript.instance.ChangeBackgroundSprite(newBackround);
    }
}
