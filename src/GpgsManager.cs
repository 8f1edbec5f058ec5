/*
 * Signs the player in to Google Play Games and keeps the log-in/out button label in step. On start
 * it activates the platform with a default configuration and starts sign-in if no user is
 * authenticated. The button toggles between signing in and out, each successful sign-in reports
 * the saved "chest" total to the leaderboard, and showLeaderBoard opens that leaderboard.
 */
using GooglePlayGames;
using UnityEngine;
using TMPro;
using GooglePlayGames.BasicApi;

public class GpgsManager : MonoBehaviour
{
    public TextMeshProUGUI logText;

    void Start()
    {
        PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(configuration);
        PlayGamesPlatform.Activate();
        if (!Social.localUser.authenticated)
        {
            LogInOutButton();
        }
        // The label is set at once; a sign-in started above updates it again from its callback.
        updateStatus();
    }

    public void showLeaderBoard()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
    }

    public void updateStatus()
    {
        if (Social.localUser.authenticated)
        {
            logText.text = "Cikis Yap";

        }
        else
        {
            logText.text = "Giris Yap";
        }

    }

    public void LogInOutButton()
    {

        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
            updateStatus();
                if (success)
                {
                    Social.ReportScore(PlayerPrefs.GetInt("chest"), "YOUR_LEADERBOARD_ID", (bool success2) => { });
                }
            });
        }
        else
        {
            PlayGamesPlatform.Instance.SignOut();
            updateStatus();
        }
    }
    void Update()
    {

    }
}
