// The start: builds the game scene and the preview scene in code, wiring the game's scripts as the
// editor would, and runs the engine stand-in's real-time loop.
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static readonly string[] names = { "Red", "Blue", "Green", "Yellow" };
    static readonly Color[] colours = { new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 1, 0) };
    static readonly KeyCode[] buttons = { KeyCode.A, KeyCode.F, KeyCode.J, KeyCode.L };
    static readonly KeyCode[] altButtons = { KeyCode.Q, KeyCode.R, KeyCode.U, KeyCode.P };

    public static void Main()
    {
        Setup();
        Engine.Run();
    }

    /// <summary>Makes the prefabs, registers the scenes in build order and loads the game scene.</summary>
    public static void Setup()
    {
        bird duck = Bird<bird>("Bird");
        // Unlike the birds from Bird, this one keeps its body's gravity, so it falls; its tag
        // matches theirs.
        GameObject fallingBird = Body("Falling bird");
        fallingBird.tag = "bird";
        fallingBird.AddComponent<Collider2D>().isTrigger = true;
        BirdStorm storm = new GameObject("Bird storm").AddComponent<BirdStorm>();
        storm.gameObject.AddComponent<ParticleSystem>();
        storm.nullBird = fallingBird;
        storm.delay = 2;
        storm.spawnRate = 30;
        storm.spawnSpeed = 3;
        storm.minWidth = -6;
        storm.maxWidth = 6;
        storm.duration = 5;
        ChickMagnet magnet = new GameObject("Chick magnet").AddComponent<ChickMagnet>();
        magnet.delay = 2;
        magnet.duration = 5;
        // The tests take the first as the storm bird and the second as the magnet bird, so keep
        // this order.
        PowerBird[] powerBirds = { Bird<PowerBird>("Storm bird"), Bird<PowerBird>("Magnet bird") };
        powerBirds[0].powerup = storm;
        powerBirds[1].powerup = magnet;
        GameObject scoreDuck = Body("Duck");
        // The builders run on each load of their scene, so every game scene reuses the prefabs
        // made once above.
        Engine.Open(("Birdball", () => BuildGame(duck, powerBirds, scoreDuck)), ("Preview", BuildPreview));
    }

    static GameObject Body(string name)
    {
        GameObject body = new GameObject(name);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<SpriteRenderer>();
        return body;
    }

    static T Bird<T>(string name) where T : bird, new()
    {
        GameObject body = Body(name);
        body.tag = "bird";
        body.GetComponent<Rigidbody2D>().gravityScale = 0;
        body.AddComponent<Collider2D>().isTrigger = true;
        body.AddComponent<AudioSource>();
        return body.AddComponent<T>();
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.position = new Vector3(x, y);
        return made;
    }

    static GameObject Label(string name, float x, float y, Transform parent = null)
    {
        GameObject label = Make(name, x, y, parent);
        label.AddComponent<Text>();
        return label;
    }

    static void BuildGame(bird duck, PowerBird[] powerBirds, GameObject scoreDuck)
    {
        GameObject manager = Make("Game manager", 0, 0);
        GameManager gm = manager.AddComponent<GameManager>();
        manager.AddComponent<EnterPreview>();
        gm.startButton = KeyCode.Space;
        // One cannon for each player the loop below fills; the names, colours and key arrays hold
        // four each as well.
        gm.ballCannons = new BallCannon[4];

        GameObject start = Label("Start text", 0, 4);
        start.AddComponent<StartText>();
        GameObject logo = Make("Logo", 0, 8, start.transform);
        logo.AddComponent<Image>();
        logo.AddComponent<Spinner>().rpm = 10;
        Label("End text", 0, 4).AddComponent<endText>();
        Label("Timer", 0, 10).AddComponent<timer>();
        // The alert is a child of its label, and the tests read the label's text through the
        // alert's parent.
        GameObject alert = Make("Alert", 0, 6, Label("Alert text", 0, 6).transform);
        alert.AddComponent<AlertText>();
        alert.AddComponent<Animator>();

        // The camera ends on this point once the round is scored, and the camera test checks for
        // this same y.
        GameObject board = Make("Scoreboard", 0, -36.56f);
        board.AddComponent<Canvas>();
        board.AddComponent<ScoreboardController>();
        for (int i = 0; i < 4; i++)
        {
            // Each player sits on its cannon; the cannons fire up and a little inward.
            float x = -15 + 10 * i;
            GameObject ball = Make(names[i], x, -5);
            ball.tag = "Player";
            playerController player = gm.players[i] = ball.AddComponent<playerController>();
            player.playerName = names[i];
            player.personalColor = colours[i];
            player.button = buttons[i];
            player.altButton = altButtons[i];
            ball.AddComponent<Rigidbody2D>();
            ball.AddComponent<Collider2D>().size = new Vector2(1.5f, 1.5f);
            ball.AddComponent<SpriteRenderer>().color = colours[i];

            GameObject cannon = Make(names[i] + " cannon", x, -6);
            // Z turns of -2, -1, 1 and 2 degrees for x of -15, -5, 5 and 15, so the outer cannons
            // lean inward most.
            cannon.transform.rotation = Quaternion.Euler(0, 0, i < 2 ? i - 2 : i - 1);
            (gm.ballCannons[i] = cannon.AddComponent<BallCannon>()).player = player;
            Make("Barrel", x, -6, cannon.transform).AddComponent<SpriteRenderer>();

            GameObject scoreText = Label(names[i] + " score", x, 9);
            scoreText.AddComponent<score>().scorer = player;
            scoreText.AddComponent<Shadow>();

            // Tallies sit at x -9, -3, 3 and 9 on the scoreboard, 6 apart against the players' 10.
            DuckDropper dropper = Label(names[i] + " tally", -9 + 6 * i, -28, board.transform).AddComponent<DuckDropper>();
            dropper.duck = scoreDuck;
            dropper.player = player;
            // This is the Text that Label added to this object.
            dropper.text = dropper.GetComponent<Text>();
            dropper.minWidth = -1;
            dropper.maxWidth = 1;
            dropper.dropRate = 0.2f;
            dropper.maxToDrop = 50;
        }

        // The spawners at the edges, with the side nets beyond them.
        GameObject edges = Make("Edges", 0, 0);
        foreach (int side in new[] { -1, 1 })
        {
            // Spawners at x -24 and 24 and nets at -27 and 27; the right-hand spawner sends its
            // birds right to left.
            DuckSpawner spawner = Make("Spawner", 24 * side, 0, edges.transform).AddComponent<DuckSpawner>();
            spawner.duck = duck;
            spawner.pducks = powerBirds;
            spawner.spawnRate = 10;
            spawner.minHeight = -5;
            spawner.maxHeight = 8;
            spawner.rightToLeft = side > 0;
            Collider2D sideNet = Make("Side net", 27 * side, 0, edges.transform).AddComponent<Collider2D>();
            sideNet.isTrigger = true;
            sideNet.size = new Vector2(1, 60);
            sideNet.gameObject.AddComponent<despawnnet>();
        }
        // Below the cannons at y -6, and 200 wide, far past the side nets at 27.
        Collider2D deathNet = Make("Death net", 0, -13).AddComponent<Collider2D>();
        deathNet.size = new Vector2(200, 1);
        deathNet.gameObject.AddComponent<deathnet>();

        GameObject view = Make("Camera", 0, 0);
        view.transform.position = new Vector3(0, 0, -10);
        view.AddComponent<Camera>().orthographicSize = 12;
        CameraController cameraController = view.AddComponent<CameraController>();
        cameraController.gm = gm;
        // Matches the orthographic size set above; the camera test expects the size to grow past
        // it while two players are followed.
        cameraController.defaultSize = 12;
        cameraController.minHeight = 0;
        cameraController.maxHeight = 10;
        cameraController.camBuffer = 4;
    }

    static void BuildPreview()
    {
        GameObject preview = new GameObject("Preview");
        preview.AddComponent<Text>().text = "Press any key to play";
        preview.AddComponent<Animator>();
        preview.AddComponent<PreviewText>();
        preview.AddComponent<ExitPreview>();
    }
}
