using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Game scene canvas; its quit button goes through Singleton.Quit, which returns to scene 0 from
/// here.
/// </summary>
public class CanvasGameScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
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
}
