/*
 * Holds the match state and clock. Players join while the state is Start. The start key begins a
 * round, unfreezing the joined players and firing every cannon. Each physics step then counts the
 * time down until it runs out or nobody is still playing, which moves the state to End. Other
 * scripts poll its state, time and player count, and the camera sets Score.
 */
using UnityEngine;

public enum GameState{
    Start, // Waiting for people to join
    Ongoing, // Game is going on
    End, // Game has ended
    Score
}

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// When set, flying birds are pulled toward this transform; null means no pull.
    /// </summary>
    public Transform blackHole;
    public BallCannon[] ballCannons;

    private StartText starttxt;
    private endText endtxt;
    private GameState currentState;
    public playerController[] players = new playerController[4];
    /// <summary>
    /// Holds the round length before a round starts, then the seconds left; it is rewritten every
    /// step during a round.
    /// </summary>
    public float time = 60;
    private float endTime;
    public KeyCode startButton;


    // Start is called before the first frame update
    void Start()
    {
        starttxt = FindObjectOfType<StartText>();
        starttxt.show = true;
        endtxt = FindObjectOfType<endText>();
        currentState = GameState.Start;

        foreach (playerController player in players)
        {
            player.GetComponent<Rigidbody2D>().isKinematic = true; // this stops them from falling at the start of the round;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(startButton) && currentState == GameState.Start)
        {
            StartGame();
        }

        // escape quits the game
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    void FixedUpdate()
    {
        if (currentState == GameState.Ongoing)
        {
            // Storing zero keeps readers from seeing a negative count.
            if (time <= 0 || getNumberPlaying() == 0)
            {
                time = 0;
                currentState = GameState.End;
                endtxt.show = true;
            }
            else
                time = endTime - Time.time;
        }
    }

    void StartGame()
    {
        // A start with no one joined is ignored, and the state stays at Start.
        if (getNumberPlaying() == 0)
        {
            return;
        }
        currentState = GameState.Ongoing;
        starttxt.show = false;
        endTime = Time.time + time;

        foreach (playerController player in players)
        {
            if(player.playing)
                player.GetComponent<Rigidbody2D>().isKinematic = false;
        }

        foreach(BallCannon bc in ballCannons)
        {
            // A cannon whose player has not joined does nothing when fired.
            bc.FirePlayer();
        }

    }

    public float getTime() { return time; }
    public bool getGameOngoing() { return currentState == GameState.Ongoing; }
    public GameState getCurrentState() { return currentState; }
    public void setGameState(GameState gameState)
    {
        currentState = gameState;
    }

    // returns number of people playing
    public int getNumberPlaying()
    {
        int num = 0;
        foreach(playerController player in players)
        {
            if (player.playing) num++;
        }
        return num;
    }
}
