/*
 * Keeps one object alive across scene loads and uses it to carry the player list and figure
 * sprites between the menu, game and end scenes; quitting and scene loading also go through it.
 * Awake keeps the first instance, destroys any later copy, then fills the list with four sample
 * players. GetBestScoreText takes the top player of the finished game and compares them with a
 * record stored in PlayerPrefs for that player count. It updates the record when it is beaten and
 * returns the text to show, and ResetBestScore blanks those records.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Singleton : MonoBehaviour
{
    //Свой экземпляр класса
    public static Singleton instance;
    //Обитает ли в html - чтобы не вылетала ошибка
    public bool html;

    //Запускается 1 раз, даже когда обьект на сцене
    private void Awake()
    {
        //Если этот экземпляр не первый, то удалить
        if (instance != null && instance != this)
        {
            // A scene that holds its own copy of this object would otherwise replace the surviving
            // instance and lose the player list it carries; returning here also keeps TestData
            // from adding four more players.
            Destroy(gameObject);
            return;
        }

        //Устанавливаем этот экземпляр
        instance = this;
        //Устанавливаем, чтобы наш обьект не удалися при заргрузки другой сцены
        DontDestroyOnLoad(gameObject);

        // The main menu's OnPlayButtonClick clears this list before filling it, so these sample
        // players stay only if no game is started from the menu.
        TestData();
    }

    // Update is called once per frame
    void Update()
    {
        // Because the object survives scene loads, this check runs in every scene, so Cancel goes
        // back to scene 0 from any other scene and exits from scene 0.
        if (Input.GetButtonDown("Cancel"))
        {
            Quit();
        }
    }

    /// <summary>
    /// Выходит из приложения
    /// </summary>
    public void Quit()
    {
        //Если это главное меню, выходит из игры
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            //Если это не html файл, то выходим из игры
            if (!html)
            {
                // When html is true, Quit does nothing in scene 0.
                Application.Quit();
            }
        }
        //Иначе переходим на стартовую сцену
        else
        {
            LoadScene(0);
        }
    }

    /// <summary>
    /// Загружает сцену по ее номеру
    /// </summary>
    /// <param name="sceneNumber">Номер сцены</param>
    public void LoadScene(int sceneNumber)
    {
        SceneManager.LoadScene(sceneNumber);
    }

    /// <summary>
    /// Загружает сцену по ее названию
    /// </summary>
    /// <param name="sceneName">Название сцены</param>
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// Перезагружает текущую сцену
    /// </summary>
    public void Reload()
    {
        //Перезагружаем сценуу
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Filled by the main menu, read by PlayerManagerScript to spawn players, and updated with
    /// pairs and moves by SetCardsCount before the end scene reads it.
    /// </summary>
    public List<SingletonPlayer> singletonPlayers = new List<SingletonPlayer>();
    /// <summary>
    /// Indexed by each player's colour dropdown value in the main menu.
    /// </summary>
    public List<Sprite> figureSprites = new List<Sprite>();

    public void TestData()
    {
        for (int i = 0; i < 4; i++)
        {
            var player = new SingletonPlayer();
            // Requires figureSprites to hold at least four sprites, or this indexing throws.
            player.sprite = figureSprites[i];
            player.playerName = "Player " + (i + 1);
            player.cardsCount = i;

            singletonPlayers.Add(player);
        }
    }

    public string GetBestScoreText()
    {
        // OrderByDescending is stable, so on a pair tie the player who comes first in the list is
        // taken; First throws on an empty list.
        var player = singletonPlayers.OrderByDescending(p => p.cardsCount).First();

        // Each player count keeps its own pair of PlayerPrefs keys, and an empty stored name means
        // no record yet.
        switch (singletonPlayers.Count)
        {
            case 1:
                var bestSinglePlayerName = PlayerPrefs.GetString("BestSinglePlayerName", string.Empty);
                var bestSinglePlayerMoves = PlayerPrefs.GetInt("BestSinglePlayerMoves", 0);

                // Fewer moves is better here, so 12 moves beats a stored 15.
                if (bestSinglePlayerName == string.Empty || player.moves < bestSinglePlayerMoves)
                {
                    PlayerPrefs.SetString("BestSinglePlayerName", player.playerName);
                    PlayerPrefs.SetInt("BestSinglePlayerMoves", player.moves);
                    return "New best player " + player.playerName + ", moves: " + player.moves + ".";
                }
                return "Best player is " + bestSinglePlayerName + " with " + bestSinglePlayerMoves + " moves.";
            case 2:
                var bestPlayer2Name = PlayerPrefs.GetString("BestPlayer2Name", string.Empty);
                var bestPlayer2Pairs = PlayerPrefs.GetInt("BestPlayer2Pairs", 0);

                // A new record needs strictly more pairs, so 5 against a stored 5 keeps the old
                // holder.
                if (bestPlayer2Name == string.Empty || player.cardsCount > bestPlayer2Pairs)
                {
                    PlayerPrefs.SetString("BestPlayer2Name", player.playerName);
                    PlayerPrefs.SetInt("BestPlayer2Pairs", player.cardsCount);
                    return "New best player " + player.playerName + " in duel, pairs: " + player.cardsCount + ".";
                }
                return "Best player in duel is " + bestPlayer2Name + " with " + bestPlayer2Pairs + " pairs.";
            case 3:
                var bestPlayer3Name = PlayerPrefs.GetString("BestPlayer3Name", string.Empty);
                var bestPlayer3Pairs = PlayerPrefs.GetInt("BestPlayer3Pairs", 0);

                if (bestPlayer3Name == string.Empty || player.cardsCount > bestPlayer3Pairs)
                {
                    PlayerPrefs.SetString("BestPlayer3Name", player.playerName);
                    PlayerPrefs.SetInt("BestPlayer3Pairs", player.cardsCount);
                    return "New best player " + player.playerName + " in three player game, pairs: " + player.cardsCount + ".";
                }
                return "Best player in three player game is " + bestPlayer3Name + " with " + bestPlayer3Pairs + " pairs.";
            case 4:
                var bestPlayer4Name = PlayerPrefs.GetString("BestPlayer4Name", string.Empty);
                var bestPlayer4Pairs = PlayerPrefs.GetInt("BestPlayer4Pairs", 0);

                if (bestPlayer4Name == string.Empty || player.cardsCount > bestPlayer4Pairs)
                {
                    PlayerPrefs.SetString("BestPlayer4Name", player.playerName);
                    PlayerPrefs.SetInt("BestPlayer4Pairs", player.cardsCount);
                    return "New best player " + player.playerName + " in four player game, pairs: " + player.cardsCount + ".";
                }
                return "Best player in four player game is " + bestPlayer4Name + " with " + bestPlayer4Pairs + " pairs.";
            default:
                // With more than four players, no record is read or written.
                return string.Empty;
        }
    }

    /// <summary>
    /// Сграсывает данные о лучшем игроке
    /// </summary>
    public void ResetBestScore()
    {
        // Blank names make the next GetBestScoreText call for each player count store a new
        // record.
        PlayerPrefs.SetString("BestSinglePlayerName", string.Empty);
        PlayerPrefs.SetInt("BestSinglePlayerMoves", 0);
        PlayerPrefs.SetString("BestPlayer2Name", string.Empty);
        PlayerPrefs.SetInt("BestPlayer2Pairs", 0);
        PlayerPrefs.SetString("BestPlayer3Name", string.Empty);
        PlayerPrefs.SetInt("BestPlayer3Pairs", 0);
        PlayerPrefs.SetString("BestPlayer4Name", string.Empty);
        PlayerPrefs.SetInt("BestPlayer4Pairs", 0);
    }
}
