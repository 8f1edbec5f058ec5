// The host's part: builds each scene in code, wired as the editor would have wired it.
using System;
using System.IO;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes in code as GameObject trees, setting the scripts' fields and button
/// listeners; Host.Register hands these builders to SceneManager. Game puts GameManager, MainMenu
/// and the ads script on the camera, builds the shop, menu, game, end and pause canvases, the
/// twelve-sector wheel and the letter prefabs, and tells Host which objects are the wheel and
/// pointer. Benchmark03 clears Host.wheel. The helpers create a named object under an optional
/// parent and add a component, text, listener or key row.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scene 0: the studio with the wheel, the menu, the game's canvases and the question board.
    /// </summary>
    public static void Game()
    {
        var camera = Make("Main Camera", null);
        camera.AddComponent<Camera>();
        var gm = camera.AddComponent<GameManager>();
        var menu = camera.AddComponent<MainMenu>();
        camera.AddComponent<AdmobAds>();
        camera.AddComponent<Animator>();
        // Each sound is a child object of the camera, so Host.Screen's Playing line names it by
        // that child's name.
        gm.opening = Add<AudioSource>("opening", camera);
        gm.questionAppear = Add<AudioSource>("questionAppear", camera);
        gm.wheelMove = Add<AudioSource>("wheelMove", camera);
        gm.LetterContain = Add<AudioSource>("LetterContain", camera);
        gm.LetterNotIncluded = Add<AudioSource>("LetterNotIncluded", camera);
        gm.QuestionComplete = Add<AudioSource>("QuestionComplete", camera);
        gm.Claps = Add<AudioSource>("Claps", camera);
        gm.Claps2 = Add<AudioSource>("Claps2", camera);
        gm.Fail = Add<AudioSource>("Fail", camera);
        gm.studio1 = Add<Light>("Studio Light 1", null);
        gm.studio2 = Add<Light>("Studio Light 2", null);
        // Questions.txt is read from the run directory; if it is missing, the exception leaves
        // this builder.
        gm.Database = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Questions.txt")));
        gm.startPanel = Add<Image>("startPanel", null);

        var shop = Make("ShopPanel", null);
        // ChestManager writes to the Text on its own object, which Label adds here.
        Label("Chest", shop, "").gameObject.AddComponent<ChestManager>();
        Click("Close", shop, () => shop.SetActive(false));
        foreach (var item in new[] { "150-hat", "5000-car" })
        {
            var itemButton = Add<ShopManager>(item, shop).gameObject;
            itemButton.AddComponent<Button>();
            Add<Image>("Image", itemButton).color = new Color(1, 1, 1, 0.5f);
        }
        // Hidden until the Shop button's listener activates it; SetActive then runs OnEnable, so
        // the chest label rereads the stored total each time the shop opens.
        shop.SetActive(false);

        gm.MenuCanvas = Make("MenuCanvas", null);
        Click("Play", gm.MenuCanvas, menu.PlayGame);
        Click("Quit", gm.MenuCanvas, menu.QuitGame);
        var sound = Make("Sound", gm.MenuCanvas);
        sound.AddComponent<Toggle>();
        sound.AddComponent<VolumeManager>();
        var gpgs = gm.MenuCanvas.AddComponent<GpgsManager>();
        // The log text is a child of the LogInOut button.
        gpgs.logText = Add<TextMeshProUGUI>("LogText", Click("LogInOut", gm.MenuCanvas, gpgs.LogInOutButton).gameObject);
        Click("Leaderboard", gm.MenuCanvas, gpgs.showLeaderBoard);
        Click("Shop", gm.MenuCanvas, () => shop.SetActive(true));
        gm.screenText = Label("screenText", null, "Hoş geldiniz").gameObject;

        gm.GameCanvas = Make("GameCanvas", null);
        gm.CatText = Label("CatText", gm.GameCanvas, "");
        gm.PointsText = Label("PointsText", gm.GameCanvas, "0");
        gm.NotificationText = Label("NotificationText", gm.GameCanvas, "");
        gm.WheelPanel = Make("WheelPanel", gm.GameCanvas);
        gm.WheelPanelText = Label("WheelPanelText", gm.WheelPanel, "0");
        gm.WheelSpinButtonGameObject = Click("WheelSpinButton", gm.GameCanvas, gm.WheelSpinButton).gameObject;
        gm.GuessButtonGameObject = Click("GuessButton", gm.GameCanvas, gm.GuessButton).gameObject;
        // Host.Screen turns the line break into a space and prints this with every other active
        // Text named Text, such as the key labels.
        Label("Text", gm.GuessButtonGameObject, "Tahmin\nEt");
        gm.GuessBackButtons = Make("GuessBackButtons", gm.GameCanvas);
        Click("GuessBack", gm.GuessBackButtons, gm.GuessBackButton);
        Click("GuessDelete", gm.GuessBackButtons, gm.GuessDeleteButton);
        // Inactive objects are skipped by FindObjectsOfType, so these buttons are neither listed
        // nor clickable until shown.
        gm.GuessBackButtons.SetActive(false);
        gm.KeyboardPanel = Make("KeyboardPanel", gm.GameCanvas);
        gm.vowelObject = Keys("vowelObject", gm.KeyboardPanel, "AEIİOÖUÜ");
        gm.silenceObject = Keys("silenceObject", gm.KeyboardPanel, "BCÇDFGĞHJKLMNPRSŞTVYZ");

        var endGameCanvas = Make("endGameCanvas", null);
        Click("Retry", endGameCanvas, menu.Retry);
        // The end, pause and menu canvases share button names; Host's click takes the first
        // interactable match, and hidden canvases are skipped.
        Click("Quit", endGameCanvas, menu.QuitGame);
        endGameCanvas.SetActive(false);
        gm.endGameCanvas = endGameCanvas;
        menu.stopCanvas = Make("stopCanvas", null);
        Click("Continue", menu.stopCanvas, menu.Continue);
        Click("Retry", menu.stopCanvas, menu.Retry);
        Click("Quit", menu.stopCanvas, menu.QuitGame);
        menu.stopCanvas.SetActive(false);

        gm.Wheel = Make("Wheel", null);
        // Child order is sector order: Host.Physics takes angle × 12 / 360, so at 95° it gives
        // 3.17, child 3, Fail.
        foreach (var name in new[] { "Points_100", "Points_500", "Points_250", "Fail", "Points_300", "Points_1000", "Points_200", "Pass", "Points_400", "Points_750", "Points_150", "Points_600" })
            Add<Collider>(name, gm.Wheel);
        gm.WheelPointer = Add<WheelSelect>("WheelPointer", null);
        gm.WheelPointer.gameObject.AddComponent<Collider>();
        Host.wheel = gm.Wheel;
        Host.pointer = gm.WheelPointer.gameObject;
        // Out of the range 0 to 11, so the first physics step always sends OnTriggerEnter.
        Host.sector = -1;

        var letter = SceneManager.MakePrefab(new GameObject("LetterStone"));
        var stone = letter.AddComponent<LetterStone>();
        letter.AddComponent<Renderer>().material = new Material { name = "Stone" };
        stone.openMat = new Material { name = "Open" };
        stone.openPhaseMat = new Material { name = "OpenPhase" };
        // Host.Shown reads this child TextMesh, and Screen leaves board TextMeshes out of its
        // TextMesh lines.
        Add<TextMesh>("Letter", letter);
        var word = SceneManager.MakePrefab(new GameObject("WordBlock")).AddComponent<WordBlock>();
        word.letterobj = letter;
        gm.QuestionRegion = Add<QuestionRegion>("QuestionRegion", null);
        gm.QuestionRegion.wordObject = word;
    }

    /// <summary>
    /// Scene 1: one Benchmark03 spawning TextMesh Pro texts, one spawning legacy TextMesh texts.
    /// </summary>
    public static void Benchmark03()
    {
        // Host's static wheel survives the scene change; null makes Host.Physics return at once.
        Host.wheel = null;
        Add<Benchmark03>("Benchmark03 TMP", null).SpawnType = 0;
        var legacy = Add<Benchmark03>("Benchmark03 Legacy", null);
        legacy.SpawnType = 1;
        legacy.TheFont = new Font { name = "Arial", material = new Material { name = "Arial Material" } };
    }

    static GameObject Make(string name, GameObject parent)
    {
        var made = new GameObject(name);
        // With no parent the object stays a scene root, as the GameObject constructor left it.
        if (parent != null)
            made.transform.SetParent(parent.transform);
        return made;
    }

    static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text)
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Click(string name, GameObject parent, Action onClick)
    {
        var button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// A key is a Button named by its letter, with an Image, a KeyboardButton and a child Text.
    /// </summary>
    static GameObject Keys(string name, GameObject parent, string letters)
    {
        var keys = Make(name, parent);
        foreach (var letter in letters)
        {
            // Each key is named by its letter, so a typed click names the letter.
            var key = Add<Button>(letter.ToString(), keys).gameObject;
            key.AddComponent<Image>();
            key.AddComponent<KeyboardButton>();
            Label("Text", key, "");
        }
        return keys;
    }
}
