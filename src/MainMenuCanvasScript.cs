using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main menu: reads the player count, names and figure colours, and starts the game.
/// </summary>
public class MainMenuCanvasScript : MonoBehaviour
{
    //Сдесь лежит кол-во игроков
    public TMP_Dropdown playerCountDropdown;
    //Лист выбора игроков
    public List<PlayerSelectionScript> playerSelections = new List<PlayerSelectionScript>();

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Нажатие кнопки перехода на сцену с игрой
    /// </summary>
    public void OnPlayButtonClick()
    {
        //Получаем на сцене, сколько выборано игроков
        if (int.TryParse(playerCountDropdown.options[playerCountDropdown.value].text, out var playerCount))
        {
            //Чистим данные о прошлых игроках
            Singleton.instance.singletonPlayers.Clear();

            //Создаем наш персонаж
            for (int i = 0; i < playerSelections.Count && i < playerCount; i++)
            {
                //Заполняем данны об игроке
                var singletonPlayer = new SingletonPlayer();
                //Если нет имени - даем стандартное
                singletonPlayer.playerName = string.IsNullOrEmpty(playerSelections[i].inputFieldName.text) ? "Player " + (i + 1) : playerSelections[i].inputFieldName.text;
                // An out-of-range colour index leaves the sprite unset instead of throwing.
                if (Singleton.instance.figureSprites.Count > playerSelections[i].dropdownColor.value)
                {
                    singletonPlayer.sprite = Singleton.instance.figureSprites[playerSelections[i].dropdownColor.value];
                }

                //Добавляем в синглтон игрока
                Singleton.instance.singletonPlayers.Add(singletonPlayer);
            }
        }

        //Подгружаем сцену
        Singleton.instance.LoadScene(1);
    }

    /// <summary>
    /// Нажатие кнопки выхода из игры
    /// </summary>
    public void OnQuitButtonClick()
    {
        Singleton.instance.Quit();
    }

    /// <summary>
    /// Изменяет скрываемый блок с выбором
    /// </summary>
    public void OnPlayerNumberChange()
    {
        //Получаем на сцене, сколько выборано игроков
        if (int.TryParse(playerCountDropdown.options[playerCountDropdown.value].text, out var playerCount))
        {
            //Переберем на кол-во игроков и включим их
            for (int i = 0; i < playerSelections.Count; i++)
            {
                //Включаем
                playerSelections[i].gameObject.SetActive(i < playerCount);
            }
        }

    }
}
