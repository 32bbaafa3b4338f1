/*
 * Registers one builder per scene with SceneManager, so build order fixes the indices Program
 * switches on: 0 menu, 1 game, 2 results. Each builder makes the scene's objects and wires their
 * fields by hand as an inspector would. It also stores the canvases Program drives in static
 * fields. Card and player objects are made as prefabs and handed to CardManager and
 * PlayerManagerScript.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the three scenes in code as their scene files would, with blank placeholder sprites and
/// clips that carry only a name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Shared by the colour dropdowns and by Singleton's figure sprites in one order, so dropdown
    /// index i and figureSprites[i] name the same colour.
    /// </summary>
    public static readonly string[] colours = { "Red", "Blue", "Green", "Yellow" };

    //Объекты показанной сцены с кнопками
    public static MainMenuCanvasScript menu;
    /// <summary>
    /// Each is set when its scene is built; after another scene loads, it still holds the destroyed
    /// object until that scene is built again.
    /// </summary>
    public static CanvasGameScript gameCanvas;
    public static EndCanvasScript endCanvas;

    /// <summary>
    /// Fills the build list and loads scene 0 at the end of the next frame.
    /// </summary>
    public static void Start()
    {
        SceneManager.AddToBuild("MainMenu", BuildMenu);
        SceneManager.AddToBuild("Game", BuildGame);
        SceneManager.AddToBuild("EndScene", BuildEnd);
        // LoadScene only queues index 0; the menu is built at the end of the first Engine.Frame.
        SceneManager.LoadScene(0);
    }

    private static void BuildMenu()
    {
        var singleton = new GameObject("Singleton").AddComponent<Singleton>();
        foreach (var colour in colours)
        {
            singleton.figureSprites.Add(new Sprite { name = colour + " figure" });
        }

        menu = new GameObject("Canvas").AddComponent<MainMenuCanvasScript>();
        // These option texts are what the "players" command matches; value 0 means one player.
        menu.playerCountDropdown = Dropdown(menu.transform, "1", "2", "3", "4");
        for (int i = 0; i < 4; i++)
        {
            var selection = Add<PlayerSelectionScript>(menu.transform);
            selection.dropdownColor = Dropdown(selection.transform, colours);
            // Panel i starts on colour i: Red, Blue, Green, Yellow.
            selection.dropdownColor.value = i;
            selection.inputFieldName = Add<TMP_InputField>(selection.transform);
            //Сначала выбран 1 игрок
            selection.gameObject.SetActive(i == 0);
            menu.playerSelections.Add(selection);
        }
    }

    private static void BuildGame()
    {
        // One back sprite, shared by every card as its reverse side and its starting face.
        var back = new Sprite { name = "Back" };
        var cardManager = new GameObject("CardManager").AddComponent<CardManager>();
        Card<CardScript>(cardManager, "Card", back);
        Card<KingScript>(cardManager, "King", back);
        Card<QueenCardScript>(cardManager, "Queen", back);
        Card<TowerScript>(cardManager, "Tower", back);
        Card<ShooterScript>(cardManager, "Shooter", back);
        Card<HorseCardScript>(cardManager, "Horse", back);
        // Extra fields go on the returned component; clipIndex 1 names "March" in the audioClips
        // list built below.
        Card<BackroundChangerScript>(cardManager, "Backround", back).newBackround = new Sprite { name = "Night" };
        Card<ReaperCardScript>(cardManager, "Reaper", back).newReverseSprite = new Sprite { name = "DarkBack" };
        Card<SoundChangerScript>(cardManager, "Sound", back).clipIndex = 1;

        var playerPrefab = GameObject.CreatePrefab("Player");
        // nameText and pairsText are separate components on one object; Instantiate points a
        // copy's fields at the copy's own components.
        var player = playerPrefab.AddComponent<PlayerController>();
        player.nameText = playerPrefab.AddComponent<TextMeshProUGUI>();
        player.pairsText = playerPrefab.AddComponent<TextMeshProUGUI>();
        player.pairsText.text = "Pairs: 0";
        player.activeImage = playerPrefab.AddComponent<Image>();
        player.figureSR = playerPrefab.AddComponent<SpriteRenderer>();
        player.figureShadeSR = playerPrefab.AddComponent<SpriteRenderer>();
        player.firstCardPosition = new Vector2(-0.5f, 0f);
        player.secondCardPosition = new Vector2(0.5f, 0f);
        var playerManager = new GameObject("PlayerManager").AddComponent<PlayerManagerScript>();
        playerManager.playerPrefab = playerPrefab;
        // One seat per possible player, four in all.
        playerManager.positions.AddRange(new[] { new Vector2(-5f, 2f), new Vector2(5f, 2f), new Vector2(-5f, -2f), new Vector2(5f, -2f) });

        var backround = new GameObject("Backround").AddComponent<BackroundScript>();
        backround.backroundImage = Add<Image>(backround.transform);
        backround.backroundImage.sprite = new Sprite { name = "Day" };

        var soundManager = new GameObject("SoundManager").AddComponent<SoundManager>();
        soundManager.audioSource = soundManager.gameObject.AddComponent<AudioSource>();
        foreach (var clip in new[] { "Waltz", "March", "Lullaby" })
        {
            soundManager.audioClips.Add(new AudioClip { name = clip });
        }
        // Music starts on "Waltz", index 0.
        soundManager.audioSource.clip = soundManager.audioClips[0];

        gameCanvas = new GameObject("Canvas").AddComponent<CanvasGameScript>();
    }

    private static void BuildEnd()
    {
        endCanvas = new GameObject("Canvas").AddComponent<EndCanvasScript>();
        endCanvas.bestPlayerText = Add<TextMeshProUGUI>(endCanvas.transform);
        // Four panels are built whatever the player count; Print lists only the active ones.
        for (int i = 0; i < 4; i++)
        {
            var playerEnd = Add<PlayerEndScript>(endCanvas.transform);
            playerEnd.winText = Add<TextMeshProUGUI>(playerEnd.transform);
            playerEnd.figureImage = Add<Image>(playerEnd.transform);
            playerEnd.playerNameText = Add<TextMeshProUGUI>(playerEnd.transform);
            playerEnd.pairsCountText = Add<TextMeshProUGUI>(playerEnd.transform);
            endCanvas.playerEnds.Add(playerEnd);
        }
    }

    //Префаб карты с лицом по имени и общей рубашкой
    private static T Card<T>(CardManager cardManager, string face, Sprite back) where T : CardScript
    {
        // The prefab is not in Engine's object list, so a scene unload never destroys it and its
        // own scripts never run.
        var prefab = GameObject.CreatePrefab(face);
        var card = prefab.AddComponent<T>();
        card.averseSprite = new Sprite { name = face };
        card.reverseSprite = back;
        card.spriteRenderer = prefab.AddComponent<SpriteRenderer>();
        card.spriteRenderer.sprite = back;
        prefab.AddComponent<Rigidbody2D>();
        card.animator = prefab.AddComponent<Animator>();
        // Copies inherit enabled false, since Instantiate copies every field.
        card.animator.enabled = false;
        cardManager.cardPrefabs.Add(prefab);
        return card;
    }

    private static TMP_Dropdown Dropdown(Transform parent, params string[] options)
    {
        var dropdown = Add<TMP_Dropdown>(parent);
        foreach (var option in options)
        {
            // value stays 0, so the first option is selected.
            dropdown.options.Add(new TMP_Dropdown.OptionData(option));
        }
        return dropdown;
    }

    //Дочерний объект с компонентом
    private static T Add<T>(Transform parent) where T : Component
    {
        var gameObject = new GameObject(typeof(T).Name);
        // localPosition stays zero, so the child sits at its parent's position.
        gameObject.transform.parent = parent;
        return gameObject.AddComponent<T>();
    }
}
