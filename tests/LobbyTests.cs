/*
 * Drives the lobby's scripts through the stubbed engine and Photon under xUnit, with no real
 * network. Most tests build the lobby with Program.BuildLobby, run one frame, submit a class code
 * through Join, then check the Photon settings, the panel holders, spawned objects or the active
 * scene. Static state outlives each test: the loaded ServerSettings, the random generator and
 * PhotonDebugger's counts, while the scene's objects last until the next LoadScene. The
 * constructor disconnects first, so every test starts offline.
 */
using System.IO;
using System.Threading;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests, which share the engine's and Photon's state, run one after another.
public class LobbyTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one and clears
    /// IsConnected and IsMasterClient.
    /// </summary>
    public LobbyTests() => PhotonNetwork.Disconnect();

    static Launcher Join(Launcher launcher, string code = "abc1234")
    {
        // The frame runs the new behaviours' Awake and Start before Submit reads the field.
        PlayerLoop.RunFrame();
        launcher.classIDField.text = code;
        launcher.Submit();
        return launcher;
    }

    static void RunFrames(double seconds)
    {
        // Frames run until the clock passes the end time, 10 ms apart; 0.4 seconds gives about 40
        // frames.
        for (double end = PhotonNetwork.Time + seconds; PhotonNetwork.Time < end; Thread.Sleep(10)) PlayerLoop.RunFrame();
    }

    /// <summary>
    /// The stub keeps one instance per path, so this reads the same settings object the launcher
    /// filled.
    /// </summary>
    static AppSettings Settings() => ((ServerSettings)Resources.Load("PhotonServerSettings", typeof(ServerSettings))).AppSettings;

    [Fact]
    public void JoinTakesTheClassCodeAndStartsTheRoom()
    {
        // SendRate is set to 30 first, so the later check for 7 shows that joining changed it.
        PhotonNetwork.SendRate = 30;
        Launcher launcher = Join(Program.BuildLobby());
        // For the code "abc1234", the test expects the upper-cased code as the app version.
        Assert.Equal("ABC1234", Settings().AppVersion);
        Assert.False(launcher.handler.joinPanelHolder.activeSelf);
        Assert.True(launcher.handler.gameplayHolder.activeSelf && launcher.handler.lobbyHolder.activeSelf);
        // A number is drawn, then the generator is reseeded with the game's seed and drawn again;
        // they match only if that seed was the last one set and nothing was drawn since.
        int next = Random.Range(0, 1000000);
        Random.InitState(launcher.gameGenerator.seed);
        Assert.Equal(Random.Range(0, 1000000), next);
        Assert.Equal(new Vector3(0, 200, 0), GameObject.Find("player").transform.position);
        Assert.Equal(7, PhotonNetwork.SendRate);

        PhotonNetwork.Disconnect();
        // "abc" has 3 characters; the test expects the error to show and no connection to be made.
        Assert.True(Join(Program.BuildLobby(), "abc").joinErrorMessage.gameObject.activeSelf);
        Assert.False(PhotonNetwork.IsConnected);
    }

    [Theory]
    [InlineData(Launcher.CloudRegion.Europe, "eu")]
    [InlineData(Launcher.CloudRegion.CanadaEast, "cae")]
    public void CloudRegionIsConnectedTo(Launcher.CloudRegion region, string token)
    {
        Launcher launcher = Program.BuildLobby();
        launcher.cloudRegion = region;
        Join(launcher);
        Assert.Equal(token, Settings().FixedRegion);
        Assert.Equal(token, PhotonNetwork.CloudRegion);
    }

    [Fact]
    public void TestPlaySpawnsTheTestPlayer()
    {
        Launcher launcher = Program.BuildLobby();
        launcher.testPlay = true;
        launcher.testPlayer = new GameObject("Test Player");
        Join(launcher);
        Assert.Equal(new Vector3(0, 200, 0), GameObject.Find("Test Player(Clone)").transform.position);
        Assert.Null(GameObject.Find("player"));
    }

    [Fact]
    public void CountdownLoadsTheGameUnlessReset()
    {
        Launcher launcher = Join(Program.BuildLobby());
        launcher.SetMatchStartTime((float)PhotonNetwork.Time + 0.2f);
        // The start time is 0.2 s ahead, so 0.4 s of frames lets the countdown end and load
        // GameIsland.
        RunFrames(0.4);
        Assert.Equal("GameIsland", SceneManager.GetActiveScene().name);

        launcher = Join(Program.BuildLobby());
        launcher.SetMatchStartTime((float)PhotonNetwork.Time + 0.2f);
        // The reset comes before any frame, so the countdown should find no match to start.
        launcher.ResetMatchStartTime();
        RunFrames(0.4);
        Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PhotonDebugger.numberOfMessages["match start time"]);

        // A start time already past, with no frame run after it, must leave the scene as it is.
        launcher.SetMatchStartTime((float)PhotonNetwork.Time - 0.5f);
        Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DisconnectIsLogged()
    {
        Join(Program.BuildLobby());
        // The old log goes first, so the check sees only what this disconnect writes.
        File.Delete("ErrorLog.txt");
        PhotonNetwork.Disconnect();
        Assert.Contains("reason DisconnectByClientLogic", File.ReadAllText("ErrorLog.txt"));
    }

    [Theory]
    [InlineData("Tutorial Island", 72, 0, 105)]
    [InlineData("Forest", 0, 200, 0)]
    public void LevelTesterSpawnsAtTheLevelsPoint(string level, float x, float y, float z)
    {
        // Loading the level first clears older objects, so Find sees only this test's clone; each
        // level name gives its own spawn point.
        SceneManager.LoadScene(level);
        new GameObject("Level").AddComponent<LevelTester>().testPlayer = new GameObject("Test Player");
        PlayerLoop.RunFrame();
        Assert.Equal(new Vector3(x, y, z), GameObject.Find("Test Player(Clone)").transform.position);
    }

    [Fact]
    public void LoadingScreenShowsTheSprite()
    {
        GameObject screen = new GameObject("Loading Screen");
        Image image = screen.AddComponent<Image>();
        // The chained assignment leaves the renderer and the local holding one Sprite, which
        // Assert.Same then compares by reference.
        Sprite sprite = screen.AddComponent<SpriteRenderer>().sprite = new Sprite();
        screen.AddComponent<LoadingScreenAnimation>();
        PlayerLoop.RunFrame();
        Assert.Same(sprite, image.sprite);
    }
}
