// One test for each thing the game does, each on the example's game scene, driven frame by frame.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so every test starts by calling Program.Setup.
/// </summary>
public class JobTests
{
    const float frame = 0.02f;
    readonly GameManager gm;
    readonly DuckSpawner[] spawners;

    public JobTests()
    {
        Program.Setup();
        gm = Object.FindObjectOfType<GameManager>();
        // Going through their shared parent finds both edge spawners.
        spawners = Object.FindObjectOfType<DuckSpawner>().transform.parent.GetComponentsInChildren<DuckSpawner>();
        // No birds but the ones a test sets down itself.
        foreach (DuckSpawner spawner in spawners) spawner.spawnRate = -1;
        Engine.Frame(frame);
    }

    static void Run(float seconds)
    {
        // Run(1) is 50 frames of 0.02 seconds.
        for (int i = 0; i < seconds / frame; i++) Engine.Frame(frame);
    }

    void Round(params KeyCode[] joining)
    {
        // Each joining key gets a frame of its own, then Space starts the round.
        foreach (KeyCode key in joining) Engine.Frame(frame, key);
        Engine.Frame(frame, KeyCode.Space);
    }

    // Keeps a player where it is, so that the round goes on.
    void Hold(int player) => gm.players[player].GetComponent<Rigidbody2D>().isKinematic = true;

    T Touch<T>(T prefab, int player) where T : Object
    {
        // The clone appears on the player and one frame passes for the contact; a clone destroyed
        // by it still comes back, and the tests check that with Assert.False.
        T clone = Object.Instantiate(prefab, gm.players[player].transform.position, Quaternion.Euler(0, 0, 0));
        Engine.Frame(frame);
        return clone;
    }

    static string Shown<T>() where T : Component => Object.FindObjectOfType<T>().GetComponent<Text>().text;

    static StringWriter Capture()
    {
        // Console output written after this call is where the tests look for game messages.
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        return log;
    }

    [Fact]
    public void StartScreenNamesTheKeysAndShowsTheLogo()
    {
        Image logo = Object.FindObjectOfType<Spinner>().GetComponent<Image>();
        Assert.Equal("Press \"A\", \"F\", \"J\", or \"L\" to join.\nPress Space to begin", Shown<StartText>());
        Assert.Equal(1, logo.color.a);
        Round(KeyCode.A);
        // The text and logo are checked one frame after the start.
        Engine.Frame(frame);
        Assert.Equal("", Shown<StartText>());
        Assert.Equal(0, logo.color.a);
    }

    [Fact]
    public void KeyJoinsAndAltKeyLeaves()
    {
        SpriteRenderer redCannon = gm.ballCannons[0].GetComponentInChildren<SpriteRenderer>();
        Color grey = new Color(100f / 255, 100f / 255, 100f / 255);
        Engine.Frame(frame, KeyCode.A);
        Assert.True(gm.players[0].playing);
        Assert.Equal("Ready!", Shown<score>());
        Assert.Equal(gm.players[0].personalColor, redCannon.color);
        Assert.Equal(grey, gm.ballCannons[1].GetComponentInChildren<SpriteRenderer>().color);
        Engine.Frame(frame, KeyCode.Q);
        Assert.False(gm.players[0].playing);
        Assert.Equal("", Shown<score>());
        Assert.Equal(grey, redCannon.color);
    }

    [Fact]
    public void StartKeyFiresTheJoinedPlayersButNeedsOne()
    {
        // With nobody joined, Space leaves the game at the start.
        Engine.Frame(frame, KeyCode.Space);
        Assert.Equal(GameState.Start, gm.getCurrentState());
        Round(KeyCode.A);
        Assert.Equal(GameState.Ongoing, gm.getCurrentState());
        Assert.Equal("", Shown<StartText>());
        Rigidbody2D red = gm.players[0].GetComponent<Rigidbody2D>();
        Assert.False(red.isKinematic);
        Assert.True(gm.players[1].GetComponent<Rigidbody2D>().isKinematic);
        // The left cannon leans right: fired up and inward at 15.
        Assert.Equal(15, Vector2.Distance(red.velocity, new Vector2(0, 0)), 3);
        Assert.InRange(red.velocity.x, 0.1f, 1);
        // Blue never joined, so its cannon did not fire it.
        Assert.Equal(0, gm.players[1].GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void PlayingPlayersFlapAndOthersCannotJoinMidRound()
    {
        Round(KeyCode.A);
        Run(0.5f);
        // Mid-round, Red's alt key sets its upward speed to 10 instead of leaving, and Blue's key
        // does not join.
        Engine.Frame(frame, KeyCode.Q, KeyCode.F);
        Assert.Equal(10, gm.players[0].GetComponent<Rigidbody2D>().velocity.y);
        Assert.False(gm.players[1].playing);
    }

    [Fact]
    public void SpawnersSendBirdsAcrossDuringTheRoundOnly()
    {
        foreach (DuckSpawner spawner in spawners) spawner.spawnRate = 1000;
        Run(0.5f);
        // No birds come before the round, even at a high rate.
        Assert.Null(Object.FindObjectOfType<bird>());
        foreach (DuckSpawner spawner in spawners) spawner.spawnRate = -1;
        Round(KeyCode.A);
        Hold(0);
        foreach (DuckSpawner spawner in spawners)
        {
            spawner.spawnRate = 1000;
            Engine.Frame(frame);
            spawner.spawnRate = -1;
            bird flier = Object.FindObjectOfType<bird>();
            float x = spawner.transform.position.x;
            Assert.Equal(x, flier.transform.position.x);
            Assert.InRange(flier.transform.position.y, -5, 8);
            // Each flies inward at 2 to 5, facing its way.
            Assert.InRange(flier.movespeed * -System.Math.Sign(x), 2, 5);
            Assert.Equal(System.Math.Sign(x), System.Math.Sign(flier.transform.localScale.x));
            Engine.Frame(frame);
            Assert.Equal(flier.movespeed, flier.GetComponent<Rigidbody2D>().velocity.x);
            Object.Destroy(flier.gameObject);
            Engine.Frame(frame);
        }
        StringWriter log = Capture();
        foreach (DuckSpawner spawner in spawners) spawner.spawnRate = 1000;
        Run(4);
        // The wide bounds allow for the random share of power birds.
        Assert.InRange(log.ToString().Split("Powerbird spawned!").Length - 1, 15, 80);
        // With no power birds at hand, a plain bird comes instead.
        foreach (DuckSpawner spawner in spawners) spawner.pducks = new PowerBird[0];
        log = Capture();
        Run(2);
        Assert.DoesNotContain("Powerbird spawned!", log.ToString());
        Assert.Contains("isn't in range", log.ToString());
    }

    [Fact]
    public void CatchingABirdScoresOnce()
    {
        Round(KeyCode.A);
        Hold(0);
        bird caught = Touch(spawners[0].duck, 0);
        Engine.Frame(frame);
        Assert.Equal(100, gm.players[0].getScore());
        Assert.Equal("100", Shown<score>());
        Assert.False(caught.flying);
        Assert.Equal(1, caught.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(gm.players[0].personalColor, caught.GetComponent<SpriteRenderer>().color);
        Assert.True(caught.GetComponent<AudioSource>().isPlaying);
        // Leaving and touching again gives no second 100.
        caught.transform.position = new Vector3(0, 30);
        Engine.Frame(frame);
        caught.transform.position = gm.players[0].transform.position;
        Engine.Frame(frame);
        Assert.Equal(100, gm.players[0].getScore());
    }

    [Fact]
    public void TimerShowsTheSecondsAndAlertsFireOnce()
    {
        Animator alert = Object.FindObjectOfType<AlertText>().GetComponent<Animator>();
        gm.time = 75;
        Round(KeyCode.A);
        Hold(0);
        // 75 seconds shows as 1:15; under a minute, only the seconds show.
        Assert.Equal("1:15", Shown<timer>());
        Run(30);
        Assert.Equal("45", Shown<timer>());
        Assert.Equal(new string[0], alert.triggers);
        Run(46);
        // Each alert fires once: two blinks, then five fades.
        Assert.Equal(new[] { "Blink", "Blink", "Fade", "Fade", "Fade", "Fade", "Fade" }, alert.triggers);
        Assert.Equal("1", alert.transform.parent.GetComponent<Text>().text);
        Assert.Equal("0", Shown<timer>());
        Assert.Equal(GameState.End, gm.getCurrentState());
    }

    [Fact]
    public void NetsRemoveBirdsAndDropPlayers()
    {
        Round(KeyCode.A, KeyCode.F);
        Hold(1);
        bird caught = Touch(spawners[0].duck, 0);
        Run(5);
        // Red is not held, so it falls out of the round, and the bird it caught is gone too.
        Assert.False(caught);
        Assert.False(gm.players[0].playing);
        Assert.True(gm.players[1].playing);
        bird leaving = Object.Instantiate(spawners[0].duck, Object.FindObjectOfType<despawnnet>().transform.position, Quaternion.Euler(0, 0, 0));
        Engine.Frame(frame);
        Engine.Frame(frame);
        // A bird set on a side net is gone within two frames.
        Assert.False(leaving);
    }

    [Fact]
    public void RoundEndsWhenAllAreOutAndNamesTheFirstTopScorer()
    {
        Round(KeyCode.F, KeyCode.J);
        Touch(spawners[0].duck, 1);
        Touch(spawners[0].duck, 2);
        Run(5);
        Assert.Equal(GameState.End, gm.getCurrentState());
        // Blue and Green tie on 100, and the first of them in player order wins.
        Assert.Equal("Game Over!\n Winner: Blue\nPress Return to restart", Shown<endText>());
        Assert.Equal(RenderMode.WorldSpace, Object.FindObjectOfType<Canvas>().renderMode);
    }

    [Fact]
    public void CameraReturnsFollowsAndPansToTheScoreboard()
    {
        Transform view = Object.FindObjectOfType<CameraController>().transform;
        Vector3 home = view.position;
        view.position = new Vector3(5, 5, -10);
        Run(3);
        // Left idle, the camera returns home within 3 seconds.
        Assert.True(Vector3.Distance(home, view.position) < 0.1f);
        Round(KeyCode.A, KeyCode.J);
        Run(0.5f);
        // Red starts at x -15 and Green at 5; the view sits between them and widens.
        Assert.InRange(view.position.x, -5, -1);
        Assert.True(view.GetComponent<Camera>().orthographicSize > 12);
        Run(7);
        Assert.Equal(GameState.Score, gm.getCurrentState());
        // Unheld, both players fall out, and within 7 seconds the round ends and the camera sits
        // on the scoreboard.
        Assert.True(Vector3.Distance(new Vector3(0, -36.56f, -10), view.position) < 0.1f);
    }

    [Fact]
    public void DroppersTallyTheScoreUpToTheirMost()
    {
        DuckDropper red = Object.FindObjectOfType<DuckDropper>();
        red.maxToDrop = 2;
        Round(KeyCode.A);
        // This bird and the one Touch adds are both caught in the same frame: three birds, 300
        // points.
        Object.Instantiate(spawners[0].duck, gm.players[0].transform.position, Quaternion.Euler(0, 0, 0));
        Touch(spawners[0].duck, 0);
        Touch(spawners[0].duck, 0);
        Assert.Equal(300, gm.players[0].getScore());
        for (int i = 0; i < 500 && gm.getCurrentState() != GameState.Score; i++) Engine.Frame(frame);
        // Each dropped duck adds 100 to the six-digit tally, which stops at maxToDrop, here 2,
        // though the score is 300.
        Assert.Equal("000100", red.text.text);
        Run(1);
        Assert.Equal("000200", red.text.text);
    }

    [Fact]
    public void ReturnRestartsOnlyAfterTheRound()
    {
        // Return before a round has ended keeps the same scene.
        Engine.Frame(frame, KeyCode.Return);
        Engine.Frame(frame);
        Assert.Same(gm, Object.FindObjectOfType<GameManager>());
        Round(KeyCode.A);
        Run(5);
        Engine.Frame(frame, KeyCode.Return);
        Assert.False(gm);
        Assert.Equal(GameState.Start, Object.FindObjectOfType<GameManager>().getCurrentState());
    }

    [Fact]
    public void PowerBirdGivesItsPowerupUnlessOneIsHeld()
    {
        Round(KeyCode.A);
        Hold(0);
        PowerBird stormBird = Touch(spawners[0].pducks[0], 0);
        Assert.False(stormBird);
        BirdStorm storm = gm.players[0].GetComponentInChildren<BirdStorm>();
        Touch(spawners[0].pducks[1], 0);
        // The magnet bird gives nothing while the storm is held.
        Assert.Single(gm.players[0].GetComponentsInChildren<Powerup>());
        Run(storm.delay - 0.1f);
        // The storm rides on its holder until its delay ends, then leaves it.
        Assert.Same(gm.players[0].transform, storm.transform.parent);
        Run(0.2f);
        Assert.Null(storm.transform.parent);
    }

    [Fact]
    public void BirdStormDropsBirdsForItsDurationThenGoes()
    {
        Round(KeyCode.A);
        Hold(0);
        Touch(spawners[0].pducks[0], 0);
        BirdStorm storm = gm.players[0].GetComponentInChildren<BirdStorm>();
        // Every frame a bird, straight below the storm, so that it falls through the holder.
        storm.spawnRate = 1000;
        storm.minWidth = storm.maxWidth = 0;
        Run(storm.delay + 0.5f);
        Assert.True(storm.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(gm.players[0].getScore() > 0);
        Run(storm.duration);
        Assert.False(storm);
        int final = gm.players[0].getScore();
        Run(1);
        // Once the storm is gone, no more birds score.
        Assert.Equal(final, gm.players[0].getScore());
    }

    [Fact]
    public void ChickMagnetPullsBirdsAndTintsItsHolderForItsDuration()
    {
        Round(KeyCode.A);
        Hold(0);
        Touch(spawners[0].pducks[1], 0);
        ChickMagnet magnet = gm.players[0].GetComponentInChildren<ChickMagnet>();
        Run(magnet.delay + 0.1f);
        SpriteRenderer holder = gm.players[0].GetComponent<SpriteRenderer>();
        Assert.Same(gm.players[0].transform, gm.blackHole);
        // Red is (1, 0, 0), so any green or blue shows the tint.
        Assert.True(holder.color.g > 0 && holder.color.b > 0);
        Vector3 from = gm.players[0].transform.position + new Vector3(5, 0);
        bird pulled = Object.Instantiate(spawners[0].duck, from, Quaternion.Euler(0, 0, 0));
        Run(0.5f);
        // A bird 5 to the right has moved at least 0.2 toward the holder.
        Assert.True(pulled.transform.position.x < from.x - 0.2f);
        Run(magnet.duration);
        Assert.False(magnet);
        Assert.False(gm.blackHole);
        Assert.Equal(Color.white, holder.color);
    }

    [Fact]
    public void MockPowerupLogsOnceActive()
    {
        MockPowerup mock = new GameObject("Mock powerup").AddComponent<MockPowerup>();
        mock.delay = 0.5f;
        Round(KeyCode.A);
        Hold(0);
        StringWriter log = Capture();
        // A copy of the storm bird carrying the mock, which logs only after its 0.5 second delay.
        PowerBird carrier = Object.Instantiate(spawners[0].pducks[0], gm.players[0].transform.position, Quaternion.Euler(0, 0, 0));
        carrier.powerup = mock;
        Run(0.3f);
        Assert.DoesNotContain("Mock Powerup was Activated!", log.ToString());
        Run(0.5f);
        Assert.Contains("Mock Powerup was Activated!", log.ToString());
    }

    [Fact]
    public void IdleLoadsThePreviewAndAnyKeyLeavesIt()
    {
        Run(50);
        // KeyCode.None counts as a key press and restarts the idle count, so the preview loads
        // between 50 and 61 idle seconds.
        Engine.Frame(frame, KeyCode.None);
        Run(50);
        Assert.NotNull(Object.FindObjectOfType<GameManager>());
        Run(11);
        Assert.Null(Object.FindObjectOfType<GameManager>());
        Assert.NotNull(Object.FindObjectOfType<PreviewText>());
        // Any key, even KeyCode.None, brings the game back.
        Engine.Frame(frame, KeyCode.None);
        Assert.NotNull(Object.FindObjectOfType<GameManager>());
    }

    [Fact]
    public void EscapeQuits()
    {
        Assert.False(Engine.quit);
        Engine.Frame(frame, KeyCode.Escape);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SpinnerTurnsAtItsRpm()
    {
        Spinner spinner = Object.FindObjectOfType<Spinner>();
        float before = spinner.transform.rotation.eulerAngles.z;
        Run(1);
        // 10 rpm is 60 degrees a second, which is 6 degrees per rpm.
        Assert.Equal(before + 6 * spinner.rpm, spinner.transform.rotation.eulerAngles.z, 1);
    }
}
