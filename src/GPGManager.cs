/*
 * Starts Google Play Games once, signs the player in, and gates leaderboard and achievement calls
 * on whether sign-in succeeded. The first instance initializes and activates the platform and
 * survives scene loads, and later copies destroy themselves. Login runs from Start, and its
 * callback sets is_UserLogin, which every other public method checks before doing anything.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

public class GPGManager : MonoBehaviour
{
    public static GPGManager instance;
    bool is_UserLogin;

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(instance);

            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(config);
            // Activate makes Play Games the platform behind the Social calls below.
            PlayGamesPlatform.Activate();
        }
        else
        {
            Destroy(this.gameObject);
        }
        
    }

    private void Start()
    {
        Login();
    }

    public void Login()
    {
        // If already authenticated, this returns without touching is_UserLogin.
        if (Social.localUser.authenticated) { return; }

        Social.localUser.Authenticate((bool sucess) => {

            if (sucess)
            {
                print("Logged in");
                is_UserLogin = true;
            }
            else
            {
                print("failed to logged in");
                is_UserLogin = false;
            }
        });
    }

    public void showLeadBoard()
    {
        if (is_UserLogin)
        {
            Social.ShowLeaderboardUI();
        }
    }

    public void report_LeaderBoardScore(int score)
    {
        if (is_UserLogin)
        {
            // The callback ignores the result, so failures are silent.
            Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool sucess)=>{ return;});
        }
        
    }

    public void report_ProgressScore(int score)
    {
        if (is_UserLogin)
        {
            // Adds score as steps to an incremental achievement; it does not set the total.
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID", score, (bool sucess) => { return; });
        }
            
    }

    public void showAcheivement()
    {
        if (is_UserLogin)
            Social.ShowAchievementsUI();
    }


}
