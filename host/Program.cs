// The engine host's part: registers the scenes, runs the frames, takes typed commands and prints
// the screen after each one.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    public static readonly string[] SceneNames = { "Game", "Benchmark03" };

    /// <summary>
    /// The wheel whose sectors the pointer touches, and the sector under it; set by the game scene.
    /// </summary>
    public static GameObject wheel, pointer;
    public static int sector;

    public static int Main(string[] args)
    {
        var index = args.Length == 0 ? 0 : Array.IndexOf(SceneNames, args[0]);
        if (index < 0)
        {
            Console.Error.WriteLine("No scene " + args[0] + "; the scenes are " + string.Join(", ", SceneNames));
            return 1;
        }
        var quit = false;
        Application.quitting += () => quit = true;
        Register();
        SceneManager.LoadScene(index);
        PlayerLoop.Frame();
        Console.WriteLine(Screen());
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
        return 0;
    }

    public static void Register()
    {
        SceneManager.Register(0, Scenes.Game);
        SceneManager.Register(1, Scenes.Benchmark03);
        PlayerLoop.physics = Physics;
    }

    /// <summary>
    /// Runs one typed command and returns the screen after it.
    /// </summary>
    public static string Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            var refused = Command(words);
            if (refused != null)
                return refused;
        }
        catch (FormatException)
        {
            return "Unknown command: " + command;
        }
        return Screen();
    }

    /// <summary>
    /// Carries a command out in one frame or more; else says why not.
    /// </summary>
    static string Command(string[] words)
    {
        switch ((words.FirstOrDefault(), words.Length))
        {
            case ("click", 2):
                var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.interactable && b.name == words[1]);
                if (button == null)
                    return words[1] + " can't be clicked";
                button.onClick.Invoke();
                PlayerLoop.Frame();
                break;
            case ("toggle", 2):
                var toggle = Object.FindObjectsOfType<Toggle>().FirstOrDefault(t => t.name == words[1]);
                if (toggle == null)
                    return words[1] + " can't be toggled";
                toggle.isOn = !toggle.isOn;
                PlayerLoop.Frame();
                break;
            case ("swipe", 5):
                var at = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                Input.mousePosition = new Vector3(at[0], at[1], 0);
                Input.SetKey(KeyCode.Mouse0, true);
                for (int i = 0; i < 4; i++)
                    PlayerLoop.Frame();
                Input.mousePosition = new Vector3(at[2], at[3], 0);
                Input.SetKey(KeyCode.Mouse0, false);
                PlayerLoop.Frame();
                break;
            case ("esc", 1):
                Input.SetKey(KeyCode.Escape, true);
                Input.SetKey(KeyCode.Escape, false);
                PlayerLoop.Frame();
                break;
            case ("wait", 2):
                var frames = Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.fixedDeltaTime);
                for (int i = 0; i < frames; i++)
                    PlayerLoop.Frame();
                break;
            default:
                throw new FormatException();
        }
        return null;
    }

    /// <summary>
    /// The active texts (those of one name on one line), the board row by row, the other 3D
    /// texts, the buttons that can be clicked and the sounds playing.
    /// </summary>
    public static string Screen()
    {
        var screen = new StringBuilder($"--- {Time.time.ToString("0.00", CultureInfo.InvariantCulture)} s\n");
        var texts = Object.FindObjectsOfType<Text>().Select(t => (t.name, t.text)).Concat(Object.FindObjectsOfType<TextMeshProUGUI>().Select(t => (t.name, t.text)));
        foreach (var named in texts.GroupBy(t => t.name))
            screen.Append(named.Key + ": " + string.Join(" | ", named.Select(t => t.text.Replace("\n", " "))) + "\n");
        var stones = Object.FindObjectsOfType<QuestionRegion>().SelectMany(region => region.lines).ToList();
        foreach (var row in stones)
            screen.Append("Board: " + string.Join(" ", row.Select(word => string.Concat(word.Letters.Select(Shown)))) + "\n");
        var board = stones.SelectMany(row => row.SelectMany(word => word.Letters)).Select(stone => stone.GetComponentInChildren<TextMesh>());
        foreach (var text in Object.FindObjectsOfType<TextMesh>().Except(board))
            screen.Append($"TextMesh: {text.text} size {text.fontSize} {text.color}\n");
        foreach (var text in Object.FindObjectsOfType<TextMeshPro>())
            screen.Append($"TextMeshPro: {text.text} size {text.fontSize} {text.color}\n");
        screen.Append("Buttons: " + string.Join(" ", Object.FindObjectsOfType<Button>().Where(b => b.interactable).Select(b => b.name)) + "\n");
        screen.Append("Playing: " + string.Join(" ", Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.name)));
        return screen.ToString();
    }

    static string Shown(LetterStone stone)
    {
        var letter = stone.GetComponentInChildren<TextMesh>().text.Trim(' ', '\0');
        return letter.Length == 0 ? "_" : letter;
    }

    /// <summary>
    /// After each fixed step the sector under the pointer follows from the wheel's angle; when it
    /// changes, the pointer's object is sent OnTriggerEnter with that sector's Collider.
    /// </summary>
    static void Physics()
    {
        if (wheel == null)
            return;
        var count = wheel.transform.childCount;
        var angle = (wheel.transform.eulerAngles.y % 360 + 360) % 360;
        var under = (int)(angle * count / 360) % count;
        if (under == sector)
            return;
        sector = under;
        pointer.SendMessage("OnTriggerEnter", wheel.transform.GetChild(under).GetComponent<Collider>());
    }
}
