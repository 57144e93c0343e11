/*
 * The tests drive the scripts through Program.Build and Program.Act on the stub engine and check
 * what they print, which the constructor redirects into a buffer, and how often the house-ad scene
 * is built. The object list, singletons, sign-in state and data path are static, so the
 * constructor destroys every live object and resets them before each test. The ads XML and a
 * house-ad icon are written to a fresh temp folder and read back through a file URL.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Each job driven as the example drives it; the scripts' static singletons keep the tests in one class.
public class JobTests
{
    readonly StringWriter output = new StringWriter();
    readonly string dir = Directory.CreateTempSubdirectory().FullName;
    int houseAdLoads;

    public JobTests()
    {
        GameObject.all.ToList().ForEach(Object.Destroy);
        GPGManager.instance = null;
        Adscaller.instance = null;
        Social.localUser.authenticated = false;
        // A fresh data path per test means no icon cached by an earlier test can be found.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // The icon's file name carries the package that the store link is built from,
        // com.test.game in the OpenURL check below.
        File.WriteAllText(dir + "/com.test.game.png", "icon");
        Console.SetOut(output);
    }

    // Writes the ads XML, builds the first scene as the example does and runs its first frame.
    void Start(string interIds = "I1,I2,I3", string icon = "com.test.game.png", string checkAdIcon = "true", string xml = "ads.xml")
    {
        string[] ids = interIds.Split(',');
        // An empty entry in interIds gives an empty placement ID, which makes the stub's load of
        // that interstitial fail; the linkKey 7 here reappears in the cached name
        // com.test.game7.png.
        File.WriteAllText(dir + "/ads.xml", $"<ads><FB_InterId>{ids[0]}</FB_InterId><FB_2InterId>{ids[1]}</FB_2InterId><FB_3InterId>{ids[2]}</FB_3InterId><FB_BannerId>B1</FB_BannerId><FBVideo_ID>V1</FBVideo_ID><checkAdIcon>{checkAdIcon}</checkAdIcon><fullinters_firstload>true</fullinters_firstload><fullinters_iterate>false</fullinters_iterate><fullinters_linkKey>7</fullinters_linkKey><FullInst_list><icon>{icon}</icon></FullInst_list></ads>");
        // A file URL makes WWW read from disk, so an xml name that was never written makes the
        // load fail.
        Program.Build("file://" + dir + "/" + xml);
        Action<string> build = SceneManager.sceneBuilder;
        // Wrapping the builder counts each house-ad scene load before it is built.
        SceneManager.sceneBuilder = scene => { houseAdLoads++; build(scene); };
        GameObject.RunFrame();
    }

    /// <summary>
    /// Split gives n+1 pieces for n matches, so two "shows B1" lines give three pieces and a count
    /// of 2.
    /// </summary>
    int Count(string text) => output.ToString().Split(text).Length - 1;

    /// <summary>
    /// SingleOrDefault gives null once the house-ad scene is unloaded and throws if two house-ad
    /// objects were live at once.
    /// </summary>
    static GameObject HouseAd() => GameObject.all.SingleOrDefault(g => g.GetComponent<FullScreen_IntersController>() != null);

    [Fact]
    public void PlayGames_SignsInAtStart_AndShowsAndReportsOnlyOnceSignedIn()
    {
        Program.Build("file://" + dir + "/ads.xml");
        // Act sends the message before its frame runs, so GPGManager has had no Start and no
        // sign-in yet and nothing is shown.
        Program.Act("show_Leaderboard");
        Assert.DoesNotContain("shown", output.ToString());

        foreach (string action in new[] { "show_Leaderboard", "show_Achievement", "report_LeaderBoardScore 120", "report_ProgressScore 5" })
        {
            Program.Act(action);
        }

        foreach (string line in new[] { "Logged in", "Leaderboard shown", "Achievements shown", "Score 120 reported to YOUR_LEADERBOARD_ID", "Achievement YOUR_ACHIEVEMENT_ID incremented by 5" })
        {
            Assert.Contains(line, output.ToString());
        }
    }

    [Fact]
    public void LevelSelection_StartsAdsOnce_ThenShowsBannerAndInterstitialFromTheNextId()
    {
        // The empty first ID makes the first interstitial load fail, so the one shown comes from
        // I2.
        Start(interIds: ",I2,I3");
        Program.Act("Levelselectionprefab");
        Assert.True(FBEventHandler.instance.is_Available_Interest);
        Assert.Equal(0, Count("shows"));

        Program.Act("Levelselectionprefab");
        Program.Act("Gameplayprefab");

        // Opening level selection twice still leaves exactly one Adscaller object.
        Assert.Single(GameObject.all, g => g.GetComponent<Adscaller>() != null);
        Assert.Equal(1, Count("shows I2"));
        Assert.Equal(2, Count("shows B1"));
        Assert.Equal(0, houseAdLoads);
    }

    [Fact]
    public void RewardedVideo_ShowsOnlyALoadedVideo_AndLoadsTheNext()
    {
        Start();
        Program.Act("Levelselectionprefab");
        // No video has been loaded yet, so this show prints nothing.
        Program.Act("ShowRewardedVideo");
        Assert.Equal(0, Count("shows V1"));

        Program.Act("LoadRewardedVideo");
        Program.Act("ShowRewardedVideo");

        Assert.Equal(1, Count("shows V1"));
        // The two loads are the one asked for and the next, loaded after the video is shown.
        Assert.Equal(2, Count("RewardedVideo ad loaded."));
    }

    [Fact]
    public void HouseAd_WithoutInterstitial_ShowsCachesOpensStoreAndCloses()
    {
        // With all three IDs empty no interstitial loads, so level selection falls back to the
        // house-ad scene.
        Start(interIds: ",,");
        Program.Act("Levelselectionprefab");
        Assert.False(FBEventHandler.instance.is_Available_Interest);
        Program.Act("Levelselectionprefab");

        RawImage image = HouseAd().GetComponent<RawImage>();
        Assert.True(image.enabled);
        Assert.Equal("icon", Encoding.UTF8.GetString(((Texture2D)image.texture).bytes));
        Assert.True(File.Exists(Application.persistentDataPath + "/com.test.game7.png"));
        Program.Act("on_ClickAdButton");
        Assert.Contains("OpenURL market://details?id=com.test.game", output.ToString());
        Program.Act("on_CloseButton");
        Assert.Null(HouseAd());
        Assert.Equal(2, Count("shows B1"));

        // With the source icon gone, the next house ad can only come from the cached copy.
        File.Delete(dir + "/com.test.game.png");
        Program.Act("Levelselectionprefab");
        Assert.True(HouseAd().GetComponent<RawImage>().enabled);
        // Escape is released during this frame's Update and closes the house ad as the close
        // button did.
        Program.Act("Escape");
        Assert.Null(HouseAd());
        Assert.Equal(4, Count("shows B1"));
    }

    [Fact]
    public void HouseAd_IsHiddenWhenTheIconDownloadFails()
    {
        Start(interIds: ",,", icon: "missing.png");
        Program.Act("Levelselectionprefab");
        Program.Act("Levelselectionprefab");

        Assert.Contains("icon not find", output.ToString());
        Assert.False(HouseAd().GetComponent<RawImage>().enabled);
        Program.Act("Escape");
        // With the image hidden, Escape leaves the house ad loaded.
        Assert.NotNull(HouseAd());
    }

    [Theory]
    [InlineData("missing.xml", "true", false)]
    [InlineData("ads.xml", "false", false)]
    [InlineData("ads.xml", "true", true)]
    public void HouseAd_UnloadsAtOnce_WithoutParsedData_WithIconsOff_OrWhenPurchased(string xml, string checkAdIcon, bool purchased)
    {
        Start(interIds: ",,", checkAdIcon: checkAdIcon, xml: xml);
        ReaderXMLController.instance.Ads_Purchase = purchased;
        Program.Act("Levelselectionprefab");
        Program.Act("Levelselectionprefab");

        Assert.Equal(xml == "ads.xml", ReaderXMLController.instance.is_ParsingDone);
        // The scene is built once and unloaded at once, so it is counted but no longer found.
        Assert.Equal(1, houseAdLoads);
        Assert.Null(HouseAd());
        // A purchase skips the banner request, so no banner log line appears at all.
        Assert.Equal(purchased ? 0 : 1, Count("Banner ad fb"));
    }
}
