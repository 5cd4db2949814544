/*
 * Drives the main menu. It routes each button to another popup, to the Google Play Games
 * leaderboard or quests screens, or to an external page, and it shows the saved coin, sledge and
 * best-score totals. Other panels call Home.instance.OnShow after changing those totals, which
 * relies on Start having set instance. Quest milestones claimed through the quests screen carry a
 * JSON reward that is added to coins or sledges.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi.Quests;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.UI;



public class Home : PopUpBase
{
	public Text coinsText;
	public Text sledgesText;
	public Text highScore;
	public static Home instance;

	public override void Start ()
	{
		// Set in Start rather than Awake, so it stays null until Start runs.
		instance = this;
		AndroidInterface.instance.GetInstalledAppsDetails ();
		if (Tapjoy.IsConnected)
			Tapjoy.GetCurrencyBalance ();
	}

	public override void OnButtonClick (GameObject btnGamObject)
	{
		if (btnGamObject.name == "PlayBtn") {
			// Every popup is hidden first. Inside the callback, the tutorial is shown when it is
			// enabled; otherwise the run starts and the gameplay overlay opens.
			PopUpManager.HideAllPopUps (() => {
				if (GameConstants.ShowTutorial) {
					PopUpManager.ShowPopUp (PopUp.TUTORIAL);
				} else {	
					PlayerMovement.instance.ChangeState (GameState.RUNNING);
					PopUpManager.ShowPopUp (PopUp.GAMEPLAY);
				}
			});
		} else if (btnGamObject.name == "SettingsBtn") {
			PopUpManager.ShowPopUp (PopUp.SETTINGS);
		} else if (btnGamObject.name == "CoinsBtn") {
			PopUpManager.ShowPopUp (PopUp.SHOP);

		} else if (btnGamObject.name == "SledgeBtn") {
			PopUpManager.ShowPopUp (PopUp.BOOST);


		} else if (btnGamObject.name == "AchievementsBtn") {

			// Play Games screens open only after login; without it the button does nothing.
			if (AndroidInterface.IsLoggedIn) {
				ViewQuests();
			}
		} else if (btnGamObject.name == "LeaderBoardBtn") {
			if (AndroidInterface.IsLoggedIn) {
				PlayGamesPlatform.Instance.ShowLeaderboardUI ("CgkIw4vx16YOEAIQBw");
			}
		}
		else if (btnGamObject.name == "LikeBtn")
		{
			Application.OpenURL("fb://page/000000000000000");
			if (AndroidInterface.IsLoggedIn)
				PlayGamesPlatform.Instance.Events.IncrementEvent ("CgkIw4vx16YOEAIQJQ", 1);
		}
	}

	public override void OnShow ()
	{
		// Other panels call this at any time, so the labels are written only while the menu is
		// active.
		if (gameObject.activeInHierarchy) {
			coinsText.text = PlayerDataFile.TotalCoins.ToString ();
			sledgesText.text = PlayerDataFile.Sledges.ToString ();
			highScore.text = PlayerDataFile.HighScore.ToString ();
		}
	}

	public override void OnHide ()
	{
	}

	void Update ()
	{
		// Escape asks to quit only when the menu is the sole popup showing.
		if (Input.GetKey (KeyCode.Escape) && PopUpManager.instance.CurrentOverlayedPopUps.Count == 1) {
			PopUpManager.ShowPopUp (PopUp.QUIT);
		}
	}

    // Achievements -- QUESTS

    public void ViewQuests()
    {
        PlayGamesPlatform.Instance.Quests.ShowAllQuestsUI(
        (uiResult, quest, milestone) =>
        {
            // The two results are checked separately, since a callback carries either a quest to
            // accept or a milestone to claim.
            if (uiResult == QuestUiResult.UserRequestsQuestAccepting)
            {
                AcceptQuest(quest);
            }
            if (uiResult == QuestUiResult.UserRequestsMilestoneClaiming)
            {
                ClaimMilestone(milestone);
            }

        }
        );


    }

    void AcceptQuest(IQuest toAccept)
    {
        PlayGamesPlatform.Instance.Quests.Accept(toAccept,
            (acceptStatus, quest) =>
            {
                if (acceptStatus == QuestAcceptStatus.Success)
                {
                }
            }
       );
    }

    void ClaimMilestone(IQuestMilestone toClaim)
    {
        PlayGamesPlatform.Instance.Quests.ClaimMilestone(toClaim,
            (claimStatus, quest, claimedMilestone) =>
            {
                if (claimStatus == QuestClaimMilestoneStatus.Success)
                {
                    // The reward bytes are read as UTF-8 JSON. A reward of 0 adds count coins, 1
                    // adds count sledges, and any other value, including the default -1 when the
                    // field is absent, changes nothing. For example, {"reward":1,"count":3} adds
                    // three sledges.
                    if (claimedMilestone.CompletionRewardData != null)
                    {
                        string str = System.Text.Encoding.UTF8.GetString(claimedMilestone.CompletionRewardData);

                        JSONObject json = new JSONObject(str, -2, false, false);

                        int reward = -1;

                        json.GetField(ref reward, "reward");
                        int count = -1;

                        json.GetField(ref count, "count");

                        if (reward == 0)
                            PlayerDataFile.TotalCoins += count;
                        else if (reward == 1)
                            PlayerDataFile.Sledges += count;

                        // Refreshes the menu labels with the new totals.
                        instance.OnShow();
                    }

                }
            }
        );
    }

    void TestJson()
    {
        string s = "{\"reward\":0,\"count\":10}";

        JSONObject json = new JSONObject(s, -2, false, false);

        int reward = -1;
        Debug.Log("&&&&&&&&&&&&&&&&&&&&&&&&&" + json.GetField(ref reward, "reward"));
        int count = -1;

        json.GetField(ref count, "count");
        Debug.Log("&&&&&&&&&&&&&&&&&&&&&&&&&" + count);

        if (reward == 0)
            PlayerDataFile.TotalCoins += count;
        else if (reward == 1)
            PlayerDataFile.Sledges += count;
        instance.OnShow();
    }
}
