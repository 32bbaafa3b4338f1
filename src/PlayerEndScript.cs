using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One result panel on the end screen.
/// </summary>
public class PlayerEndScript : MonoBehaviour
{
    //Текст победный или проигрышный
    public TextMeshProUGUI winText;
    //Изоббражение игрока
    public Image figureImage;
    //Имя игрока
    public TextMeshProUGUI playerNameText;
    //Счет пар
    public TextMeshProUGUI pairsCountText;
    //Победитель
    public bool isWinner;
    //Игрок на сцене
    public bool active;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Also sets isWinner, which the end layout uses to sort panels into rows.
    /// </summary>
    public void SetWinner(bool winner)
    {
        isWinner = winner;
        winText.text = winner ? "Winner" : "Looser";
    }
}
