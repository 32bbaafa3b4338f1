using UnityEngine;

/// <summary>
/// Card that, when turned, switches the music track to clipIndex.
/// </summary>
public class SoundChangerScript : CardScript
{
    /// <summary>
    /// Index passed to SoundManager; its valid range is set there.
    /// </summary>
    public int clipIndex;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void ShowCard()
    {
        //Выполняем корневой метод
        base.ShowCard();

        //Переключаем трек
        SoundManager.instance.ChangeAudioClip(clipIndex);
    }
}
