using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
#if UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif

public class PlayerMovement : MonoBehaviour{

    public enum LANE
    {
        RIGHT,
        MID,
        LEFT,
    }

    //State for the game
    public static GameState state = GameState.NONE;

    //Event on change of game state
    public static event Action<GameState> OnGameStateChange;
    
    public bool isTapped;
    public static PlayerState playerState;

    public static PlayerMovement instance;

    public bool isContinue;

    public int powerUpTime;

    public bool hitSuccessful;
    public bool jumpSuccessful;

    private float initialVel = 70f;
    private float accel = -120f;

    private float initialCameraY;
    public float camSmoothness;

    private float tapTime;

    private int level = 0;

    public Animator animator;

    //Player blinking on continue
    private Vector3 playerObjPos;
    private Renderer[] playerRenderers;

    [SerializeField]
    private float blinkingTime = 0.2f;
    private float tempBlinkingTime;
    private int direction = -1; //-1 or 1

    private bool blink;

    private static int GAME_SESSION_COUNT;

    private float tempSpeed;

    public float characterSpeed{
        get; set;
    }

    public int Level
    {
        get 
        {
            return level;
        }
        set
        {
            level = value;
            if (playerState == PlayerState.RUNNING)
            {
                
                characterSpeed = GameConstants.DEFAULT_SPEEDS[level];
                animator.speed = GameConstants.ANIMATOR_SPEEDS[level];
            }
        }
    }

    public void ContinueGame()
    {
        ObstacleGeneration.instance.ClearAllObstacles();
        isContinue = true;
        ChangeState(GameState.RUNNING);
        transform.GetChild(1).localPosition = playerObjPos;
        //To go a little ahead
        transform.position += new Vector3(0, 0, GameConstants.SPAWN_DIS);

        StartCoroutine(StopContinue());
    }

    public IEnumerator StopContinue()
    {
        yield return new WaitForSeconds(0.1f);
        ChangePlayerState(PlayerState.PLAYER_PAUSE);
        CancelInvoke();


        float constantTime = GameConstants.CONTINUE_TIME;
        GamePlay.instance.countDownLbl.text = constantTime.ToString();

        while (constantTime>0)
        {
             yield return new WaitForSeconds(1f);
             constantTime--;
            if (constantTime==0)
            {
                GamePlay.instance.countDownLbl.text = string.Empty;
            }
            else
            {
                GamePlay.instance.countDownLbl.text = constantTime.ToString();
            }
           
        }

        constantTime = 0;

        ChangePlayerState(PlayerState.RUNNING);

        StartBlinking();
        yield return new WaitForSeconds(4f);
        StopBlinking();
        

        InvokeRepeating("ChangeSpeed", 0f, 1f);
        isContinue = false;
        Debug.Log("StopContinue");
    }

    #region GAME PLAY
    //By changing the state, sounds, animation and effects is triggered
    public void ChangePlayerState(PlayerState tempState)
    {
        if (playerState != tempState)
        {

            switch (tempState)
            {
                case PlayerState.CHERRY:
                    instance.animator.SetTrigger("Super");
                    instance.characterSpeed = GameConstants.POWER_SPEED;
                    animator.speed = GameConstants.ANIMATOR_SPEEDS[GameConstants.ANIMATOR_SPEEDS.Length - 1];
                    powerUpTime = GameConstants.CHERRY_POWER_DURATION;

#if UNITY_ANDROID
                    if (AndroidInterface.IsLoggedIn)
                    {
                        GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(
                                GPGSIds.event_cherry_used, 1);
                    }
#endif
                    break;
                case PlayerState.JUMP:
                    GamePlaySounds.play("Boxing");
                    animator.SetTrigger("Jump");
                    initialVel = 70f;

#if UNITY_ANDROID
                    if (AndroidInterface.IsLoggedIn)
                    {
                        GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(
                                GPGSIds.event_jump, 1);
                    }
#endif
                    break;
                case PlayerState.RUNNING:
                    animator.ResetTrigger("Jump");
                    instance.animator.SetTrigger("Run");
                    characterSpeed = GameConstants.DEFAULT_SPEEDS[level];
                    animator.speed = GameConstants.ANIMATOR_SPEEDS[level];
                    break;
                case PlayerState.SLEDGE:
                    instance.animator.SetTrigger("Sledge");
                    characterSpeed = GameConstants.POWER_SPEED;
                    animator.speed = GameConstants.ANIMATOR_SPEEDS[GameConstants.ANIMATOR_SPEEDS.Length - 1];
                    powerUpTime = GameConstants.SLEDGE_POWER_DURATION[PlayerDataFile.SledgesLvl];
                    break;
                case PlayerState.FAIL:
#if UNITY_ANDROID
                    if (AndroidInterface.IsLoggedIn)
                    {
                        GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(
                                GPGSIds.event_obstacle_hit, 1);
                    }
#endif
                    instance.animator.SetTrigger("Over");
                    GamePlaySounds.play("GameOver2");
                    instance.characterSpeed = 0;
                    break;
                case PlayerState.PLAYER_PAUSE:
                    instance.characterSpeed = 0;
                    instance.animator.speed = 0;
                    break;
            }

            playerState = tempState;
        }
    }

    //By changin the state, Sound, Animaton, pauses and time scaling are set 
    public bool ChangeState(GameState tempState)
    {
        if (state != tempState)
        {
            Time.timeScale = 1;
            switch (tempState)
            {
                case GameState.OVER:
                    CancelInvoke();
                    GamePlaySounds.play("Failure");
                    GamePlayMusic.SetVolume(0.2f);
                    Camera.main.GetComponent<CameraMovement>().ShakeCameraRotation(4, 150f, 2f);
                    PlayerDataFile.HighScore = GamePlay.SESSION_SCORE;
                    ChangePlayerState(PlayerState.FAIL);
                    instance.StartCoroutine(DelayedMethod(3f, ()=> {
                        PopUpManager.ShowPopUp(PopUp.CONTINUE);
                    }));
                    break;
                case GameState.PAUSE:
                    CancelInvoke();
                    instance.characterSpeed = 0;
                    instance.animator.speed = 0;
                    PopUpManager.ShowPopUp(PopUp.PAUSE, true, () => {
                        Time.timeScale = 0;
                    });
                    break;
                case GameState.RUNNING:
                    CancelInvoke();
                    GamePlayMusic.ResumeAll();
                    ChangePlayerState(PlayerState.RUNNING);
                    Level = Level;
                    if (!isContinue)
                    {
                        InvokeRepeating("ChangeSpeed", 0f, 1f);
                    }
                    break;
                case GameState.NONE:
                    CancelInvoke();
                    instance.RestartGame();
                    break;
                case GameState.RESTART:
                    CancelInvoke();
                    instance.RestartGame();
                    break;
            }
            state = tempState;
            if (OnGameStateChange != null)
            {
                OnGameStateChange(state);
            }
            return true;
        }
        return false;
    }
    #endregion

    //Before continue, to start player blinking
    private void StartBlinking()
    {
        tempBlinkingTime = blinkingTime;
        direction = -1;
        blink = true;
    }

    //Statements to setting the player to normal
    private void StopBlinking()
    {
        blink = false;
        //Setting the player back to opaque
        foreach (var r in playerRenderers)
        {
            var c = r.material.color;
            r.material.color = new Color(c.r, c.g, c.b, 1f);
        }
    }

    //Player blinking when continuing
    private void OnBlinking()
    {
        tempBlinkingTime += (direction * Time.deltaTime);
        if ((tempBlinkingTime * direction) >= 0f)
        {
            Debug.Log("Blinked");
            var a = 1f;
            if (direction > 0)
            {
                a = 0f;
            }
            foreach (var r in playerRenderers)
            {
                var c = r.material.color;
                r.material.color = new Color(c.r, c.g, c.b, a);
            }
            direction = direction * -1;
            tempBlinkingTime = blinkingTime * direction * -1f;
        }
    }

    //To change the speed on level completion
    public void ChangeSpeed()
    {
        GamePlay.SESSION_TIME += 1;
        if (instance.Level < 10)
        {
            if (GamePlay.SESSION_TIME % 10 == 0)
            {
                instance.Level += 1;

#if UNITY_ANDROID
                if (instance.Level == 10)
                {
                    if (AndroidInterface.IsLoggedIn)
                    {
                        GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(
                                GPGSIds.event_level_10, 1);
                    }
                }
#elif UNITY_IOS
                if (instance.Level == 10)
                {
                    GameCenterShowAchievement.AchievementHundredCompleted();
                }
#endif
            }
        }
    }

    //Waiting for some time to execute some method
    private IEnumerator DelayedMethod(float time, Action method)
    {
        
        yield return new WaitForSeconds(time);
        method();
    }

    void Start()
    {
        AdsManager.RequestBanner1();
        AdsManager.HideBannerAd();
        playerRenderers = transform.GetChild(1).GetComponentsInChildren<Renderer>();
        GamePlayMusic.SetVolume(0.5f);

#if UNITY_ANDROID
        if (AndroidInterface.IsLoggedIn)
        {
               GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(
                    GPGSIds.event_session_count, 1);
        }
#elif UNITY_IOS
               GameCenterShowAchievement.AchievementGamePlayed();
#endif

        ResetValues();

        //To check ad once the scene is loaded
        switch (state)
        {
            case GameState.RESTART:
                if (!ShowAd())
                {
                    ChangeState(GameState.RUNNING);
                    PopUpManager.ShowPopUp(PopUp.GAMEPLAY);
                }
                else
                {
                    PopUpManager.ShowPopUp(PopUp.HOME);
                }
                break;
            case GameState.NONE:
                PopUpManager.ShowPopUp(PopUp.HOME, true, ()=>
                {
                    ShowAd();
                });
               
                break;
            default:
                ShowAd();
                break;
        }

        
    }

    //Show the ad based on the particular period
    private bool ShowAd()
    {
        if (!GameConstants.AdsDisabled)
        {
            ++GAME_SESSION_COUNT;

            if (GAME_SESSION_COUNT >= GameConstants.ADS_SESSION_COUNT)
            {
                GAME_SESSION_COUNT = 0;

                if (AdsManager.interstitial != null)
                {
                    if (AdsManager.interstitial.IsLoaded())
                    {
                        PopUpManager.ShowPopUp(PopUp.NO_ADS);
                        return true;
                    }
                }
            }
        }
        return false;
    }

    void Awake()
    {
        InputProcessor.TapEvent += InputProcessor_TapEvent;
        InputProcessor.SwipeEvent += InputProcessor_SwipeEvent;
        initialCameraY = Camera.main.transform.position.y;

        playerObjPos = transform.GetChild(1).localPosition;
    }

    private void InputProcessor_SwipeEvent(object sender, InputProcessor.SwipeEventArgs e)
    {
        if (e.swipeDirection == InputProcessor.SwipeDirection.DOWN)
        {
            if (playerState == PlayerState.JUMP)
            {
#if UNITY_ANDROID
                if (AndroidInterface.IsLoggedIn)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(
                        GPGSIds.event_jump_dive, 1);
                }
#endif
                initialVel = -70;
                isTapped = false;

                tapTime = 0.5f;
            }
        }
    }
    //Event for user input
    public void InputProcessor_TapEvent(object sender, InputProcessor.TapEventArgs e)
    {
        if (sender.ToString() == "JUMP")
        {
            if (playerState == PlayerState.RUNNING)
            {
                ChangePlayerState(PlayerState.JUMP);
            }
        }
        else if (sender.ToString() == "TAP")
        {
            if (playerState == PlayerState.RUNNING || playerState == PlayerState.JUMP)
            {
                if (!isTapped)
                {
                    //Playing animation based on the index
                    int index = UnityEngine.Random.Range(0, 3);
                    if (playerState == PlayerState.JUMP)
                    {
                        index = 0;
                    }
                    if (index == 0)
                    {
                        animator.SetTrigger("Punch");
                    }
                    else if (index == 1)
                    {
                        animator.SetTrigger("Dive");
                    }
                    else if (index == 2)
                    {
                        animator.SetTrigger("HeadButt");
                    }
                    GamePlaySounds.play("Boxing");
                    isTapped = true;
                    //To check if the ray hitted or not
                    hitSuccessful = CheckForObstacle();

#if UNITY_ANDROID
                    if (AndroidInterface.IsLoggedIn)
                    {
                        GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(
                            GPGSIds.event_tapped_to_punch, 1);
                    }
#endif
                }
            }
        }
    }

    //Casting ray to with ray length of 15 with mask of the obstacle and triggers accordingly
    private bool CheckForObstacle()
    {
        RaycastHit hit = new RaycastHit();
        Ray ray = new Ray(transform.position, transform.forward);

        if (Physics.Raycast(ray, out hit, 15, 1 << 11))
        {
            Debug.Log("Found " + hit.collider.gameObject.name);
            if (transform.position.z > hit.transform.position.z - GameConstants.LEFT_X)
            {
                if (transform.position.z < hit.transform.position.z - GameConstants.RIGHT_X)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //To keep the camera at its initial height
    void LateUpdate()
    {
        Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, initialCameraY, Camera.main.transform.position.z);
    }

    //Only if the game state is in RUNNING mode, to keep on translating the player
    void Update()
    {
        if (state == GameState.OVER)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, 1.27f, transform.position.z), 10 * Time.deltaTime);
            var camPos = Camera.main.transform.position;
            Camera.main.transform.position = Vector3.Lerp(camPos,
                    new Vector3(camPos.x, camPos.y, transform.position.z), camSmoothness * Time.deltaTime);
        }
        else if (state == GameState.RUNNING)
        {
            if (blink)
            {
                OnBlinking();
            }
            switch (playerState)
            {
                case PlayerState.SLEDGE:
                    transform.Translate(0f, 0f, characterSpeed * Time.deltaTime);
                    transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, 1f, transform.position.z), 10 * Time.deltaTime);
                    break;
                case PlayerState.CHERRY:
                    transform.Translate(0f, 0f, characterSpeed * Time.deltaTime);
                    transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, 2.6f, transform.position.z), 10 * Time.deltaTime);
                    break;
                case PlayerState.JUMP:
                    GamePlay.tempScore += characterSpeed * Time.deltaTime * 5f;

                    GamePlay.SESSION_SCORE = (int)GamePlay.tempScore;
                    transform.Translate(new Vector3(0, 0, characterSpeed * Time.deltaTime));
                    var temp = accel * Time.deltaTime;

                    if (initialVel > 0)
                    {
                        temp *= 2;
                    }

                    transform.position += new Vector3(0, (initialVel * Time.deltaTime) + temp * Time.deltaTime, 0);

                    if (transform.position.y < 1 && initialVel <= 0)
                    {
                        ChangePlayerState(PlayerState.RUNNING);
                    }

                    initialVel += temp;
                    break;
                case PlayerState.RUNNING:
                    GamePlay.tempScore += characterSpeed * Time.deltaTime * 5f;
                    GamePlay.SESSION_SCORE = (int)GamePlay.tempScore;
                    transform.Translate(0f, 0f, characterSpeed * Time.deltaTime);
                    transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, 1f, transform.position.z), 10f * Time.deltaTime);
                    //To trigger the animation
                    if (isTapped)
                    {
                        if (tapTime > 0)
                        {
                            tapTime -= Time.deltaTime;
                        }
                        else
                        {
                            isTapped = false;
                            tapTime = 0.5f;
                        }
                    }
                    break;
            }
        }
    }

    private void Jump()
    {
    }

    //On Application pause to pause the Game
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (state == GameState.RUNNING)
            {
                ChangeState(GameState.PAUSE);
            }
        }
    }

    void OnDestroy()
    {
        InputProcessor.TapEvent -= InputProcessor_TapEvent;
        InputProcessor.SwipeEvent -= InputProcessor_SwipeEvent;
    }

    //To reload the Gameplay scene
    private void RestartGame()
    {
        SceneManager.LoadScene("Gameplay");
    }

    //To reset the values
    private void ResetValues()
    {
        isTapped = false;
        instance = this;
        tapTime = 0.5f;
        hitSuccessful = false;
        jumpSuccessful = false;
        playerState = PlayerState.NONE;
    }

    //Collision event to play the sound based on the obstacle and collision of power ups
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Quad")
        {
            characterSpeed = 0;
            animator.speed = 0;
        }
        else if (other.name == "ice_surface_1")
        {
        }
        else if (playerState == PlayerState.SLEDGE || playerState == PlayerState.CHERRY || isContinue)
        {
            if (other.name == "Jump")
            {
                other.transform.parent.gameObject.SetActive(false);
                CheckPowerUpTime();
            }
        }
    }


    public void CheckPowerUpTime()
    {
        //To return to normal state once the power up runs out
        if (playerState == PlayerState.CHERRY || playerState == PlayerState.SLEDGE)
        {
            if (powerUpTime > 0)
            {
                powerUpTime--;
                
            }
            else
            {
                instance.ChangePlayerState(PlayerState.RUNNING);
                powerUpTime = PlayerDataFile.SledgesLvl;
            }
            
        }

        hitSuccessful = false;
        jumpSuccessful = false;
    }
}
