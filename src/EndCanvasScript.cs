using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// End screen: marks winners, places player panels and shows saved best scores.
/// </summary>
public class EndCanvasScript : MonoBehaviour
{
    //Лист выбора игроков
    public List<PlayerEndScript> playerEnds = new List<PlayerEndScript>();
    //Текст лучшего игрока
    public TextMeshProUGUI bestPlayerText;

    // Start is called before the first frame update
    void Start()
    {
        SetPlayers();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Нажатие кнопки выхода из игры
    /// </summary>
    public void OnQuitButtonClick()
    {
        Singleton.instance.Quit();
    }

    /// <summary>
    /// Устанавливает игроков для отображения
    /// </summary>
    private void SetPlayers()
    {
        //Определеяем максимальное количество карт
        var maxCardCount = Singleton.instance.singletonPlayers.Max(s => s.cardsCount);

        //Перебираем всех игроков
        for (int i = 0; i < playerEnds.Count; i++)
        {
            //Если есть такой индекс
            if (i < Singleton.instance.singletonPlayers.Count)
            {
                //Получаем игрока
                var singletonPlayer = Singleton.instance.singletonPlayers[i];

                //Устанавливаем победителя
                playerEnds[i].SetWinner(singletonPlayer.cardsCount == maxCardCount);
                
                //Устанавливаем данные об игроке
                playerEnds[i].playerNameText.text = singletonPlayer.playerName;
                playerEnds[i].figureImage.sprite = singletonPlayer.sprite;
                playerEnds[i].pairsCountText.text = singletonPlayer.cardsCount.ToString();

                // The active flag lets the layout below skip hidden panels.
                playerEnds[i].active = true;
            }
            else
            {
                //Выключаем
                playerEnds[i].gameObject.SetActive(false);
                playerEnds[i].active = false;
            }
        }

        //Перемещаем победителя и проигравшего в соответствии с их количеством
        if (Singleton.instance.singletonPlayers.Count == 1)
        {
            // A single player has no one to beat, so the panel shows the move count instead of a
            // win label.
            playerEnds[0].winText.text = "Moves: " + Singleton.instance.singletonPlayers[0].moves.ToString();
            playerEnds[0].transform.localPosition = Vector3.zero;
        }
        else
        {
            var winners = playerEnds.Where(p => p.active && p.isWinner).ToList();
            for (int i = 0; i < winners.Count; i++)
            {
                // Winners are centred in a row at y 90, 160 apart; two winners sit at x -80 and
                // 80.
                winners[i].transform.localPosition = new Vector3((i - (winners.Count - 1) / 2f) * 160, 90, 0);
            }

            // Players below the maximum go in a row at y -90, spaced the same way.
            var loosers = playerEnds.Where(p => p.active && !p.isWinner).ToList();
            for (int i = 0; i < loosers.Count; i++)
            {
                loosers[i].transform.localPosition = new Vector3((i - (loosers.Count - 1) / 2f) * 160, -90, 0);
            }
        }

        //Выводим данные о лучшем игроке
        bestPlayerText.text = Singleton.instance.GetBestScoreText();
    }

    /// <summary>
    /// Нажатие на кнопку сброса
    /// </summary>
    public void OnResetStatisticClick()
    {
        //Сброс
        Singleton.instance.ResetBestScore();

        //Выведем данные и не определяем нового
        bestPlayerText.text = "The score has been reset.";
    }
}
