/*
 * xUnit tests that drive the game through the host's typed commands and check both the screen text
 * that Host.Run returns and the fields of the scene's GameManager. The constructor redirects
 * Console, resets the shared statics, registers the host's scenes, loads scene 0 and runs one
 * frame before each test. Helpers chain commands (Run), click letter buttons (Type), swipe and
 * wait for the wheel (Spin), and force a single phrase and sector name (Play). PlayerPrefs,
 * Time.timeScale, Console and the static highest outlive each test, so tests run one at a time and
 * reset or raise what they read.
 */
using System;
using System.IO;
using System.Linq;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game scene as the host does and plays it with the host's typed commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Its stones hold K twice, so one K click opens two of them, and it ends in dotted İ.
    /// </summary>
    const string Tower = "KIZ KULESİ";
    /// <summary>
    /// The board name expected in the console line that a Leaderboard click writes.
    /// </summary>
    const string Board = "YOUR_LEADERBOARD_ID";

    /// <summary>
    /// The leaderboard keeps the highest score, so a test that reads it reports a new highest chest.
    /// </summary>
    static int highest = 1000000;

    /// <summary>
    /// Receives Console output, where the ad and leaderboard lines are checked.
    /// </summary>
    readonly StringWriter console = new StringWriter();
    readonly GameManager gm;

    public GameTests()
    {
        Console.SetOut(console);
        // Reset because the pause test leaves it at 0 and the value survives into the next test.
        Time.timeScale = 1;
        // Sound test flips this flag, and PlayerPrefs lives for the whole run.
        PlayerPrefs.SetInt("muted", 0);
        Host.Register();
        // LoadScene only records the index; the scene is built when the next frame runs, so Frame
        // must come before Camera.main is read.
        SceneManager.LoadScene(0);
        PlayerLoop.Frame();
        // After a Retry the scene is rebuilt with a new GameManager, so gm keeps pointing at the
        // first one.
        gm = Camera.main.GetComponent<GameManager>();
    }

    /// <summary>
    /// Runs the commands in order and keeps only the screen after the last one; with no commands it
    /// gives an empty string.
    /// </summary>
    static string Run(params string[] commands)
    {
        var screen = "";
        foreach (var command in commands)
            screen = Host.Run(command);
        return screen;
    }

    /// <summary>
    /// Spaces are dropped and each letter becomes a click on its button, so "KIZ KULESİ" sends nine
    /// clicks.
    /// </summary>
    static string Type(string letters) => Run(letters.Replace(" ", "").Select(l => "click " + l).ToArray());

    /// <summary>
    /// A 600-pixel upward swipe; a 10-pixel one leaves the wheel still, as the swipe test shows,
    /// and the 11-second wait lets it stop.
    /// </summary>
    static string Spin() => Run("swipe 800 1000 800 400", "wait 11");

    /// <summary>
    /// Plays the phrase given, on a wheel whose sectors all carry the name given, if any.
    /// </summary>
    void Play(string phrase, string sectors = null)
    {
        // Leaves only the given phrase, so the round must pick it; a phrase not in the list leaves
        // the list empty.
        gm.Questions.RemoveAll(q => q.QuestionText != phrase);
        // With sectors null the loop body never runs; renaming every sector makes any stop land on
        // that name.
        for (int i = 0; sectors != null && i < gm.Wheel.transform.childCount; i++)
            gm.Wheel.transform.GetChild(i).name = sectors;
        // The menu shows between 0.5 and 0.8 seconds after start, so one second is enough before
        // clicking Play.
        Run("wait 1", "click Play", "wait 3");
    }

    /// <summary>
    /// Single throws unless exactly one shop item has this name; its image alpha reads 1 when owned
    /// and 0.5 when not.
    /// </summary>
    static Image ItemImage(string item) => Object.FindObjectsOfType<ShopManager>().Single(s => s.name == item).GetComponentInChildren<Image>();

    [Fact]
    public void StartFadesTheCurtainCyclesTheLightsAndShowsTheMenu()
    {
        var screen = Run("wait 0.5");
        // Half a second in, the curtain is mid-fade.
        Assert.InRange(gm.startPanel.color.a, 0.01f, 0.99f);
        Assert.True(gm.studio1.color.g < 1 && gm.studio2.color.r < 1);
        Assert.DoesNotContain("Buttons: Play", screen);
        screen = Run("wait 0.3");
        Assert.Contains("Buttons: Play Quit LogInOut Leaderboard Shop", screen);
        Assert.Contains("Playing: opening", screen);
        // The wheel angle is only checked to lie within one turn.
        Assert.InRange(gm.Wheel.transform.eulerAngles.y, 0, 359);
        Run("wait 1");
        Assert.Equal(0, gm.startPanel.color.a);
    }

    [Fact]
    public void PlayShowsTheCategoryAndLaysTheBoardInRows()
    {
        Play("KARAGÖZ İLE HACİVAT");
        var screen = Host.Screen();
        Assert.Contains("CatText: Kategori:  Kişi\n", screen);
        Assert.Contains("Board: _______ ___\nBoard: _______\n", screen);
        Assert.Contains("WheelPanelText: ", screen);
        Assert.Equal(Enums.gameStage.spin, gm.status);
    }

    [Fact]
    public void SwipeTurnsTheWheelAndTheSectorItStopsOnSetsTheStage()
    {
        Play(Tower);
        var angle = gm.Wheel.transform.eulerAngles.y;
        Run("swipe 800 1000 800 990", "wait 11");
        Assert.Equal(angle, gm.Wheel.transform.eulerAngles.y);
        // Set so a Fail stop (0) can be told from any other non-point stop, which keeps 500.
        gm.TotalPoints = 500;
        Spin();
        Assert.NotEqual(angle, gm.Wheel.transform.eulerAngles.y);
        var sector = gm.Wheel.transform.GetChild(Host.sector).gameObject;
        Assert.Same(sector, gm.WheelPointer.SelectedObject);
        if (sector.name.StartsWith("Points_"))
        {
            Assert.Equal(Enums.gameStage.selectLetter, gm.status);
            // "Points_500".Substring(7) gives "500", the points a letter is worth.
            Assert.Equal(int.Parse(sector.name.Substring(7)), gm.curPoints);
        }
        else
        {
            Assert.Equal(Enums.gameStage.spin, gm.status);
            Assert.Equal(sector.name == "Fail" ? 0 : 500, gm.TotalPoints);
        }
    }

    [Fact]
    public void FailWipesOnlyPositivePointsAndPassKeepsTheWheelStage()
    {
        Play(Tower, "Fail");
        gm.TotalPoints = 500;
        Spin();
        // Fail wipes 500 to 0, but the next spin shows a negative total is left as it is.
        Assert.Equal(0, gm.TotalPoints);
        gm.TotalPoints = -500;
        Spin();
        Assert.Equal(-500, gm.TotalPoints);
        for (int i = 0; i < gm.Wheel.transform.childCount; i++)
            gm.Wheel.transform.GetChild(i).name = "Pass";
        gm.TotalPoints = 500;
        Assert.Contains("WheelPanelText: PAS", Spin());
        Assert.Equal(500, gm.TotalPoints);
        Assert.Equal(Enums.gameStage.spin, gm.status);
    }

    [Fact]
    public void ConsonantHitOpensItsStonesAndAMissGoesBackToTheWheel()
    {
        Play(Tower, "Points_500");
        Spin();
        var screen = Run("click K", "wait 2");
        // Two K stones at 500 each give 2 × 500 = 1000 points from the starting 0.
        Assert.Contains("Board: K__ K_____", screen);
        Assert.Contains("PointsText: 1000", screen);
        Assert.Contains("Buttons: WheelSpinButton", screen);
        Assert.False(gm.silenceObject.activeSelf);
        Run("click WheelSpinButton", "wait 1");
        Assert.Equal(Enums.gameStage.spin, gm.status);
        Spin();
        Assert.Contains("B Harfi Bulunamadı!", Run("click B"));
        Run("wait 2");
        Assert.Equal(Enums.gameStage.spin, gm.status);
        // A missed consonant sends play back to the wheel without changing the points.
        Assert.Equal(1000, gm.TotalPoints);
    }

    [Fact]
    public void VowelCostsThreeHundredOnlyWhenThePointsCoverIt()
    {
        Play(Tower, "Points_500");
        Spin();
        // With 0 points the vowel is refused; with 300 it costs 300 and the one U stone earns 500,
        // giving 300 − 300 + 500 = 500.
        Assert.Contains("Puanınız yetersiz", Run("click U"));
        Assert.Equal(0, gm.TotalPoints);
        gm.TotalPoints = 300;
        var screen = Run("click U", "wait 1");
        Assert.Contains("Board: ___ _U____", screen);
        Assert.Contains("PointsText: 500", screen);
        Assert.True(gm.silenceObject.activeSelf);
    }

    [Fact]
    public void DottedCapitalIIsAVowel()
    {
        Play(Tower, "Points_500");
        Spin();
        gm.TotalPoints = 300;
        var screen = Run("click İ", "wait 1");
        // The last stone opens, the same 300 − 300 + 500 sum holds, and the spin button is hidden.
        Assert.Contains("Board: ___ _____İ", screen);
        Assert.Contains("PointsText: 500", screen);
        Assert.True(gm.silenceObject.activeSelf);
        Assert.False(gm.WheelSpinButtonGameObject.activeSelf);
    }

    [Fact]
    public void GuessTypesDeletesGoesBackCostsAndWins()
    {
        Play(Tower, "Points_500");
        Spin();
        Run("click K", "wait 2");
        gm.TotalPoints = 1500;
        PlayerPrefs.SetInt("chest", highest += 1000000);
        Run("click GuessButton");
        // Typed letters fill empty stones left to right; each delete removes the last one typed,
        // and deleting past the first leaves the pointer at 0.
        Assert.Contains("Board: KIZ KU____", Type("IZU"));
        Assert.Contains("Board: KI_ K_____", Run("click GuessDelete", "click GuessDelete"));
        Assert.Contains("Board: K__ K_____", Run("click GuessDelete", "click GuessDelete"));
        Assert.Equal(0, gm.pointer);
        Assert.Contains("Board: K__ K_____", Run("click GuessBack"));
        Run("click GuessButton");
        Type("IZAAAAA");
        Assert.Contains("Board: K__ K_____", Run("click GuessButton"));
        // A wrong guess costs 1000, taking 1500 down to 500, and returns to letter selection.
        Assert.Equal(500, gm.TotalPoints);
        Assert.Equal(Enums.gameStage.selectLetter, gm.status);
        Run("click GuessButton");
        Type("IZULESİ");
        Assert.Contains("Retry Quit\n", Run("click GuessButton"));
        // The win adds the round's 500 points to the chest, and that chest value is what the
        // leaderboard reports.
        Assert.Equal(highest + 500, PlayerPrefs.GetInt("chest"));
        Assert.Contains("Interstitial ad shown", console.ToString());
        Run("click Retry", "wait 1", "click Leaderboard");
        Assert.Contains("Leaderboard " + Board + ": " + (highest + 500), console.ToString());
    }

    [Fact]
    public void PauseContinueQuitAndRetry()
    {
        // Escape on the menu does not open the pause panel.
        Assert.DoesNotContain("Continue", Run("wait 1", "esc"));
        Play(Tower);
        var screen = Run("esc", "esc");
        Assert.Contains("Buttons: GuessButton Continue Retry Quit", screen);
        Assert.EndsWith("Playing: ", screen);
        // Paused, the game stops time and its audio.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Playing: questionAppear Claps2", Run("click Continue"));
        Assert.Equal(1, Time.timeScale);
        var quit = false;
        Action quitting = () => quit = true;
        Application.quitting += quitting;
        Run("esc", "click Quit");
        // Removed because Application.quitting is static and would fire in later tests.
        Application.quitting -= quitting;
        Assert.True(quit);
        PlayerPrefs.SetInt("kept", 7);
        Run("click Retry", "wait 1");
        Assert.NotSame(gm, Camera.main.GetComponent<GameManager>());
        // Retry rebuilds the scene from the menu stage while PlayerPrefs keep their values.
        Assert.Equal(Enums.gameStage.menu, Camera.main.GetComponent<GameManager>().status);
        Assert.Equal(7, PlayerPrefs.GetInt("kept"));
    }

    [Fact]
    public void SoundToggleMutesAndResumes()
    {
        Assert.Contains("Playing: opening", Run("wait 1"));
        // Muting stops the music and stores muted as 1; toggling again restores 0 and the opening
        // music.
        Assert.EndsWith("Playing: ", Run("toggle Sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("muted"));
        Assert.EndsWith("Playing: opening", Run("toggle Sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("muted"));
    }

    [Fact]
    public void SignInLabelAndLeaderboard()
    {
        PlayerPrefs.SetInt("chest", highest += 1000000);
        // The label reads Cikis Yap while signed in and Giris Yap after signing out.
        Assert.Contains("LogText: Cikis Yap", Run("wait 1"));
        Assert.Contains("LogText: Giris Yap", Run("click LogInOut"));
        Assert.Contains("LogText: Cikis Yap", Run("click LogInOut", "click Leaderboard"));
        Assert.Contains("Leaderboard " + Board + ": " + highest, console.ToString());
    }

    [Fact]
    public void ShopBuysWhatTheChestCoversAndShowsOwnedItems()
    {
        // Cleared because earlier tests may have filled the chest or bought the hat.
        PlayerPrefs.SetInt("chest", 0);
        PlayerPrefs.SetInt("hat", 0);
        Play(Tower, "Points_500");
        Spin();
        gm.TotalPoints = 1000;
        Run("click GuessButton");
        Type(Tower);
        Run("click GuessButton", "click Retry", "wait 1");
        Assert.Contains("Chest: 1000", Run("click Shop"));
        // 5000 is more than the chest, so nothing is spent and the car stays at alpha 0.5.
        Assert.Contains("Chest: 1000", Run("click 5000-car"));
        Assert.Equal(0.5f, ItemImage("5000-car").color.a);
        // The hat costs 150: 1000 − 150 = 850; clicking it again once owned charges nothing.
        Assert.Contains("Chest: 850", Run("click 150-hat"));
        Assert.Equal(1, ItemImage("150-hat").color.a);
        Assert.Contains("Chest: 850", Run("click 150-hat"));
        Camera.main.GetComponent<MainMenu>().Retry();
        Run("wait 1", "click Shop");
        // Ownership survives the scene reload.
        Assert.Equal(1, ItemImage("150-hat").color.a);
        Assert.Equal(0.5f, ItemImage("5000-car").color.a);
    }

    [Fact]
    public void Benchmark03SpawnsTwelveTextsOfEachKind()
    {
        SceneManager.LoadScene(1);
        PlayerLoop.Frame();
        var screen = Host.Screen().Split('\n');
        Assert.Equal(12, screen.Count(l => l == "TextMeshPro: @ size 96 RGBA(1, 1, 0, 1)"));
        Assert.Equal(12, screen.Count(l => l == "TextMesh: @ size 96 RGBA(1, 1, 0, 1)"));
        var font = Object.FindObjectsOfType<Benchmark03>().Single(b => b.SpawnType == 1).TheFont;
        // Every spawned TextMesh renders with the material of the font of the benchmark whose
        // SpawnType is 1.
        Assert.All(Object.FindObjectsOfType<TextMesh>(), t => Assert.Same(font.material, t.GetComponent<Renderer>().sharedMaterial));
    }
}
