using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the scene's music; sound changer cards switch its track.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    //Источник музыки
    public AudioSource audioSource;
    //Треки
    public List<AudioClip> audioClips = new List<AudioClip>();

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    /// <summary>
    /// Ставит трек по его номеру; номер должен быть в пределах списка
    /// </summary>
    /// <param name="clipIndex">Номер трека</param>
    public void ChangeAudioClip(int clipIndex)
    {
        audioSource.clip = audioClips[clipIndex];
        audioSource.Play();
    }
}
