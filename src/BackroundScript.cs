using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the scene's background image so background changer cards can swap its sprite.
/// </summary>
public class BackroundScript : MonoBehaviour
{
    /// <summary>
    /// Set in Start, not Awake, so scripts reading this during their own Awake see null.
    /// </summary>
    public static BackroundScript instance;
    public Image backroundImage;

    void Start()
    {
        instance = this;
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Меняет фоновую картинку на карточки
    /// </summary>
    /// <param name="sprite">Картинка</param>
    public void ChangeBackgroundSprite(Sprite sprite)
    {
        backroundImage.sprite = sprite;
    }
}
