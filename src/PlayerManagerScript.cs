using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Creates player objects from the stored players and passes the turn round.
/// </summary>
public class PlayerManagerScript : MonoBehaviour
{
    public static PlayerManagerScript instance;

    //Префаб игрока
    public GameObject playerPrefab;
    //Список игроков
    public List<PlayerController> players = new List<PlayerController>();
    //Предпологоемые позиции
    public List<Vector2> positions = new List<Vector2>();
    //Ссылка на текущего игрока
    public PlayerController activePlayer;

    // Start is called before the first frame update
    void Start()
    {
        // Set in Start; players call back into this instance when made active.
        instance = this;

        //Создаем игроков
        CreatePlayers();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Создает игроков
    /// </summary>
    private void CreatePlayers()
    {
        //Получаем список игроков из синглтона
        var singletonPlayers = Singleton.instance.singletonPlayers;

        //Создаем игроков
        for (int i = 0; i < singletonPlayers.Count; i++)
        {
            //Создаем
            var playerObject = Instantiate(playerPrefab, transform);
            var player = playerObject.GetComponent<PlayerController>();

            //Устанавливаем для наглядности
            if (i < positions.Count)
            {
                playerObject.transform.position = positions[i];
            }

            //Устанавливаем данные
            player.figureSR.sprite = singletonPlayers[i].sprite;
            player.SetName(singletonPlayers[i].playerName);

            players.Add(player);
        }

        //Если есть игроки, устанавливаем первого активным
        if (players.Any())
        {
            // SetActive sets activePlayer through instance, so instance must be assigned before
            // this.
            players[0].SetActive();
        }
    }

    /// <summary>
    /// Переходим к следующему игроку
    /// </summary>
    public void NextPlayer()
    {
        //Определяем индекс текущего игрока
        var index = players.IndexOf(activePlayer);

        //Предыдущего игрока сделаем неактивным
        activePlayer.SetUnactive();

        //Далее игрока
        index = (index + 1) % players.Count;
        //Выбираем активного игрока
        players[index].SetActive();
    }

    /// <summary>
    /// Copies pairs and moves back to the stored players by index, which both lists share from
    /// creation.
    /// </summary>
    public void SetCardsCount()
    {
        //Запишем данные об играх
        for (int i = 0; i < Singleton.instance.singletonPlayers.Count; i++)
        {
            if (i < players.Count)
            {
                Singleton.instance.singletonPlayers[i].cardsCount = players[i].pairsCount;
                Singleton.instance.singletonPlayers[i].moves = players[i].movesCount;
            }
        }
    }
}
