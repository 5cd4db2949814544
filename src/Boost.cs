/*
 * Shows a shop panel where coins buy sledges or raise the sledge level. It reads and writes the
 * saved player data, and after each click it refreshes the home screen's counters. OnShow fills
 * every label from that data, and each click updates only the labels it changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boost : PopUpBase
{
    public Text sledgeCountLbl;
    public Text sledgeUpgradeCost;
    public Text sledgeCost;
    public Transform lvls;

    public override void OnShow()
    {
        Home.instance.OnShow();

        sledgeCost.text = GameConstants.SLEDGE_COST.ToString();
        sledgeCountLbl.text = "You have : " + PlayerDataFile.Sledges.ToString();
        // The price shown is the cost of moving from the current level to the next, because the
        // cost array is indexed by the current level.
        sledgeUpgradeCost.text = GameConstants.SLEDGE_UPGRADE_COST[PlayerDataFile.SledgesLvl].ToString();

        AdjustSledgeLvlBar();

        Debug.Log("$$$$$$$$$$$$$$$$$$$$$$ " + PlayerDataFile.Sledges.ToString());
    }

    void AdjustSledgeLvlBar()
    {
        for (int i = 0; i < lvls.childCount; i++)
        {
            // Child i stays visible while i is at most the level, so level 0 shows one bar and
            // level 2 shows the first three.
            lvls.GetChild(i).gameObject.SetActive(i <= PlayerDataFile.SledgesLvl);
        }
    }

    public override void OnHide()
    {
    }

    public override void OnButtonClick(GameObject btnGamObject)
    {
        if(btnGamObject == null)
        {
            PopUpManager.HidePopUp(PopUp.BOOST);
        }
        else if (btnGamObject.name== "UpgradeBtn")
        {
            // Levels run 0 to the last cost's index; the last level has no upgrade.
            if(PlayerDataFile.SledgesLvl < GameConstants.SLEDGE_UPGRADE_COST.Length - 1 && PlayerDataFile.TotalCoins >= GameConstants.SLEDGE_UPGRADE_COST[PlayerDataFile.SledgesLvl])
            {
                // The cost is read at the old level before the increment. With costs {100, 200,
                // 300} at level 0, the player pays 100 and the label then shows 200.
                PlayerDataFile.TotalCoins -= GameConstants.SLEDGE_UPGRADE_COST[PlayerDataFile.SledgesLvl];
                ++PlayerDataFile.SledgesLvl;
                sledgeUpgradeCost.text = GameConstants.SLEDGE_UPGRADE_COST[PlayerDataFile.SledgesLvl].ToString();
                AdjustSledgeLvlBar();
            }

        }else if(btnGamObject.name == "BuyBtn")
        {
           
            if (PlayerDataFile.TotalCoins >= GameConstants.SLEDGE_COST)
            {
                PlayerDataFile.TotalCoins -= GameConstants.SLEDGE_COST;
                ++PlayerDataFile.Sledges;
                sledgeCountLbl.text = "You have : " + PlayerDataFile.Sledges.ToString();

            }
        }
        // This runs after every branch, so the home coin and sledge counts match the new balances.
        Home.instance.OnShow();
    }

    public void Close()
    {
        PopUpManager.HidePopUp(PopUp.BOOST);
    }

    void Start()
    {

    }

    void Update()
    {

    } 

}
