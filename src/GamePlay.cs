/*
 * Runs the in-game overlay. It keeps the current run's score, coins, doors and time in static
 * fields, whose setters also write the matching labels, and it turns pause, power and tap input
 * into PlayerMovement calls. Awake must run before any setter, because the setters write through
 * the static instance. OnShow resets the run and sets the power button from the sledge stock, and
 * Update maps Escape and the arrow keys onto the same actions.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : PopUpBase
{
	public Text sessionCoinsLbl;
	public Text sledgesLbl;
	public Text sessionScoreLbl;
	public Text doorsLbl;
	public Text countDownLbl;
	public GameObject powerBtn;
	public static GamePlay instance;
	private static int score;
	private static int coins;
	private static int doorsSmashed;
	private static int time;
	public static float tempScore;
	public static int SESSION_CHERRIES;
	/// <summary>
	/// Counts the sledges spent this run, which caps power use at MAX_SLEDGE_ALLOWED whatever the
	/// stock.
	/// </summary>
	private static int sledgesUsed;

    void Awake()
    {
        instance = this;
    }

    public static int SESSION_DOORS
    {
        get { return doorsSmashed; }
        set
        {
            doorsSmashed = value;
            instance.doorsLbl.text = SESSION_DOORS.ToString();
        }
    }

    /// <summary>
    /// Unlike the other session properties, this one updates no label.
    /// </summary>
    public static int SESSION_TIME
    {
        get { return time; }
        set
        {
            time = value;
        }
    }

    public static int SESSION_SCORE
    {
        get { return score; }
        set
        {
            score = value;
            instance.sessionScoreLbl.text = SESSION_SCORE.ToString();
        }
    }

    public static int SESSION_COINS
    {
        get { return coins; }
        set
        {
            coins = value;
            instance.sessionCoinsLbl.text = SESSION_COINS.ToString();
        }
    }

    /// <summary>
    /// Goes through the property setters, so the score, coin and door labels are cleared too.
    /// SESSION_CHERRIES and tempScore are plain fields and change no label.
    /// </summary>
    public static void Reset()
    {
        sledgesUsed = 0;
        SESSION_SCORE = 0;
        SESSION_CHERRIES = 0;
        SESSION_COINS = 0;
        tempScore = 0;
        SESSION_DOORS = 0;
        SESSION_TIME = 0;
    }

    public override void OnShow()
    {
        countDownLbl.text = string.Empty;
        AdsManager.RequestInterstitial();
        Reset();
        sessionCoinsLbl.text = SESSION_COINS.ToString();
        sessionScoreLbl.text = SESSION_SCORE.ToString();
        sledgesLbl.text = PlayerDataFile.Sledges.ToString();
        doorsLbl.text = SESSION_DOORS.ToString();
        // The power button shows only while sledges are in stock. It may have been hidden in an
        // earlier run when that run hit the per-run cap.
        if (PlayerDataFile.Sledges <= 0)
            powerBtn.SetActive(false);
        else
            powerBtn.SetActive(true);
    }

    public override void OnHide()
    {
        countDownLbl.text = string.Empty;
    }

    public override void OnButtonClick(GameObject btnGamObject)
    {
        if (btnGamObject.name == "PauseBtn")
        {

            if (PlayerMovement.state == GameState.RUNNING)
            {
                PlayerMovement.instance.ChangeState(GameState.PAUSE);
            }
        }
        else if (btnGamObject.name == "PowerBtn" && PlayerDataFile.Sledges > 0 && PlayerMovement.playerState == PlayerState.RUNNING)
        {
            PlayerDataFile.Sledges--;
            sledgesLbl.text = PlayerDataFile.Sledges.ToString();

            if (AndroidInterface.IsLoggedIn)
                PlayGamesPlatform.Instance.Events.IncrementEvent("CgkIw4vx16YOEAIQEQ", 1);

            ++sledgesUsed;
            // With a cap of 2 and 5 sledges in stock, the button hides after the second use even
            // though 3 remain.
            if (PlayerDataFile.Sledges <= 0 || sledgesUsed >= GameConstants.MAX_SLEDGE_ALLOWED)
                powerBtn.SetActive(false);

            PlayerMovement.instance.ChangePlayerState(PlayerState.SLEDGE);
        }
        else
        {
            // Any other button's name is passed to the movement code as the tap command.
            PlayerMovement.instance.InputProcessor_TapEvent(btnGamObject.name, null);
        }
    }


    void Update()
    {
        // Escape pauses only when this overlay is the single popup on screen. GetKey is true on
        // every frame the key is held, but the RUNNING check stops repeat pauses. Left arrow sends
        // JUMP and right arrow sends TAP.
        if (Input.GetKey(KeyCode.Escape) && PopUpManager.instance.CurrentOverlayedPopUps.Count == 1)
        {

            if (PlayerMovement.state == GameState.RUNNING)
            {
                PlayerMovement.instance.ChangeState(GameState.PAUSE);
            }
        }else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            PlayerMovement.instance.InputProcessor_TapEvent("JUMP", null);
        }else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            PlayerMovement.instance.InputProcessor_TapEvent("TAP", null);
        }
    }

}
