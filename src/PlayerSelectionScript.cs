using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelectionScript : MonoBehaviour
{
    //Ссылка на выпадающий список с цветами фигур
    public TMP_Dropdown dropdownColor;
    //Ввод имени игрока
    public TMP_InputField inputFieldName;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
