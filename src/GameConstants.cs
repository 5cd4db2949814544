/*
 * Holds the game's tuning values as public static, non-readonly fields shared across scripts, from
 * store keys and prices to speeds, rewards and timers.
 */
using UnityEngine;

public static class GameConstants
{
	public static string[] INAPP_KEYS =
    {
        "com.jaldero.snowadventure.noads",
        "com.jaldero.snowadventure.iap_1",
        "com.jaldero.snowadventure.iap_3",
        "com.jaldero.snowadventure.iap_5",
        "com.jaldero.snowadventure.iap_8",
        "com.jaldero.snowadventure.iap_10"
    };
    public static int[] INAPP_COINS =
    {
        100, 500, 2000, 5000, 10000
    };
    public static int[] INAPP_COSTS =
    {
        1, 3, 5, 8, 10
    };
    public static int VIDEO_REWAD = 25;
    public static int DAILY_REWARD = 50;
    public static int SLEDGE_COST = 100;
    public static int[] SLEDGE_UPGRADE_COST =
    {
        200,500,2000,5000,10000
    };
    public static int DAILY_REWARD_TIME = 4;
    public static string[] COUNTRY_CODES = { "IN" };
    /// <summary>
    /// DEFAULT_SPEEDS and ANIMATOR_SPEEDS each have eleven entries, stepping by 2 from 20 to 40 and
    /// by 0.05 from 1 to 1.5. CameraMovement widens the view by CAMERA_FOV_FACTOR degrees per unit
    /// of speed above DEFAULT_SPEEDS[0].
    /// </summary>
    public static int[] DEFAULT_SPEEDS = new int[] { 20, 22, 24, 26, 28, 30, 32, 34, 36, 38, 40 };
    public static float CAMERA_FOV_FACTOR = 1;
    public static float CAMERA_FOV_SPEED = 2f;
    public static float[] ANIMATOR_SPEEDS = new float[] { 1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f, 1.35f, 1.4f, 1.45f, 1.5f };
    public static int POWER_SPEED = 45;
    public static int[] COINS_REWARD_ON_BREAK = new int[]{1,1,1};
	/// <summary>
	/// CherryHandler grants the cherry power each time its session count reaches this value, then
	/// resets the count to zero.
	/// </summary>
	public static int CHERRY_POWER_FACTOR = 3;
	public static int[] SLEDGE_POWER_DURATION = new int[]{1,2,3,4,5};
	public static int CHERRY_POWER_DURATION = 2;
    public static int MAX_SLEDGE_ALLOWED = 3;
	public static int ADS_SESSION_COUNT = 2;
	public static int CONTINUE_COINS = 100;
	public static int SPAWN_DIS = 10;
	public static float CONTINUE_TIME = 3f;
	public static float BARREL_TRANSLATE_SPEED = 10f;
	public static int SHARE_REWARD = 100;
	public static int RATE_COUNT = 4;
	public static int LEFT_X = 10;
    public static float RIGHT_X = 0f;
    public static bool ShowTutorial = false;
    public static bool AdsDisabled = false;
}
