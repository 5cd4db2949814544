/*
 * Chooses which pooled objects to lay out on the upcoming road each time the player's current road
 * changes. On the environment's first road it queues one of six even-numbered patterns, otherwise
 * one of seven odd-numbered ones. On the first visit to the first road it also places two doors
 * directly on the current road. Patterns only queue names and spacings through
 * ObstacleGeneration.Add, so the objects appear at the next SwitchEvent, all in the middle lane,
 * each measured from the one placed before it.
 */
using UnityEngine;

public class PatternGeneration : MonoBehaviour
{
    ObstacleGeneration obstacleGeneration;
    /// <summary>
    /// Set on the first visit to the first road, so the two starting doors are placed only once per
    /// component.
    /// </summary>
    bool isObstaclesAdded;
    void Start()
    {
        // Requires ObstacleGeneration on the same GameObject; the handler subscribed in Awake uses
        // it.
        obstacleGeneration = GetComponent<ObstacleGeneration>();
    }

    void Awake()
    {
        SwitchRoad.CurrentRoadChangeEvent += SwitchRoad_CurrentRoadChangeEvent;
    }

    void SwitchRoad_CurrentRoadChangeEvent(object sender, System.EventArgs e)
    {
        // Comparing start points tells which of the environment's two roads is now current.
        if (SwitchRoad.CurrentRoad.startPoint == WorldGeneration.CurrentEnvironment.firstRoadStartPoint)
        {
            if (!isObstaclesAdded)
            {
                isObstaclesAdded = true;
                // Placed on the current road right away: the first door 40 past the road start,
                // the second 40 past the first, provided both names are in the pool.
                obstacleGeneration.AddObstacleFromPoolOnCurrentRoad(PlayerMovement.LANE.MID, 40f, "1_door_1");
                obstacleGeneration.AddObstacleFromPoolOnCurrentRoad(PlayerMovement.LANE.MID, 40f, "2_door_1");
            }
            // Random.Range with ints excludes the upper bound, so 0 to 5 selects each of the six
            // cases.
            int noOfPattern = Random.Range(0, 6);
            switch (noOfPattern)
            {

                case 0:
                    Pattern_2();
                    break;
                case 1:
                    Pattern_4();
                    break;
                case 2:
                    Pattern_6();
                    break;
                case 3:
                    Pattern_8();
                    break;
                case 4:
                    Pattern_10();
                    break;
                case 5:
                    Pattern_12();
                    break;

            }
        }
        else
        {
            // 0 to 6, one value for each of the seven odd patterns.
            int noOfPattern = Random.Range(0, 7);
            switch (noOfPattern)
            {

                case 0:
                    Pattern_1();
                    break;
                case 1:
                    Pattern_3();
                    break;
                case 2:
                    Pattern_5();
                    break;
                case 3:
                    Pattern_7();
                    break;
                case 4:
                    Pattern_9();
                    break;
                case 5:
                    Pattern_11();
                    break;
                case 6:
                    Pattern_13();
                    break;
            }
        }
    }

    void Pattern_1()
    {
        // Each distance counts from the object placed just before it on that road. If every name
        // is found, the first door lands 35 along and the rest follow every 10, ending 60 past the
        // first door.
        obstacleGeneration.Add(35, "1_door_1");
        obstacleGeneration.Add(10, "Coin (7)");
        obstacleGeneration.Add(10, "Coin (9)");
        obstacleGeneration.Add(10, "2_door_1");
        obstacleGeneration.Add(10, "Coin (11)");
        obstacleGeneration.Add(10, "Coin (13)");
        obstacleGeneration.Add(10, "3_door_1");
    }
    void Pattern_2()
    {
        obstacleGeneration.Add(35, "barrel");
        // The collectible is queued at distance 0, so it lands at the barrel's position.
        GetCollectible("(2)");
        obstacleGeneration.Add(10, "Coin (6)");
        obstacleGeneration.Add(10, "Coin (8)");
        obstacleGeneration.Add(10, "1_door_2");
        obstacleGeneration.Add(10, "Coin (10)");
        obstacleGeneration.Add(10, "Coin (12)");
        obstacleGeneration.Add(10, "barrel (2)");
    }
    void Pattern_3()
    {
        obstacleGeneration.Add(35, "snowball (1)");
        GetCollectible("(3)");
        obstacleGeneration.Add(10, "Coin (7)");
        obstacleGeneration.Add(10, "Coin (9)");
        obstacleGeneration.Add(10, "1_door_1");
        obstacleGeneration.Add(10, "Coin (11)");
        obstacleGeneration.Add(10, "Coin (13)");
        obstacleGeneration.Add(10, "snowball (3)");
    }
    void Pattern_4()
    {
        obstacleGeneration.Add(10, "Coin (6)");
        obstacleGeneration.Add(10, "Coin (8)");
        obstacleGeneration.Add(15, "1_door_2");
        obstacleGeneration.Add(30, "barrel");
        GetCollectible("(2)");
        obstacleGeneration.Add(30, "2_door_2");
    }

    void Pattern_5()
    {
        obstacleGeneration.Add(10, "Coin (7)");
        obstacleGeneration.Add(10, "Coin (9)");
        obstacleGeneration.Add(15, "1_door_1");
        obstacleGeneration.Add(30, "snowball (1)");
        GetCollectible("(3)");
        obstacleGeneration.Add(30, "2_door_1");
    }
    void Pattern_6()
    {
        // A name missing from the pool, for instance one already out on a road, is skipped, and
        // the next object measures from the last one actually placed.
        obstacleGeneration.Add(35, "1_door_2");
        obstacleGeneration.Add(30, "barrel");
        GetCollectible("(2)");
        obstacleGeneration.Add(10, "Coin (6)");
        obstacleGeneration.Add(10, "Coin (8)");
        obstacleGeneration.Add(10, "barrel (2)");
    }
    void Pattern_7()
    {
        obstacleGeneration.Add(10, "Coin (7)");
        obstacleGeneration.Add(10, "Coin (9)");
        obstacleGeneration.Add(15, "1_door_1");
        obstacleGeneration.Add(30, "snowball (1)");
        GetCollectible("(3)");
        obstacleGeneration.Add(30, "snowball (3)");
    }

    void Pattern_8()
    {
        obstacleGeneration.Add(10, "Coin (6)");
        obstacleGeneration.Add(10, "Coin (8)");
        obstacleGeneration.Add(15, "snowball");
        // Two collectibles here, one at each snowball.
        GetCollectible("(2)");
        obstacleGeneration.Add(30, "snowball (2)");
        GetCollectible("(4)");
        obstacleGeneration.Add(30, "3_door_2");
    }

    void Pattern_9()
    {
        obstacleGeneration.Add(10, "Coin (7)");
        obstacleGeneration.Add(10, "Coin (9)");
        obstacleGeneration.Add(15, "1_door_1");
        obstacleGeneration.Add(30, "2_door_1");
        obstacleGeneration.Add(30, "barrel (1)");
    }

    /// <summary>
    /// Coins and obstacles only, with no collectible draw.
    /// </summary>
    void Pattern_10()
    {
        obstacleGeneration.Add(10, "Coin (6)");
        obstacleGeneration.Add(10, "Coin (8)");
        obstacleGeneration.Add(15, "1_door_2");
        obstacleGeneration.Add(30, "2_door_2");
        obstacleGeneration.Add(30, "snowball");
    }

    void Pattern_11()
    {
        obstacleGeneration.Add(35, "snowball");
        GetCollectible("(3)");
        obstacleGeneration.Add(10, "Coin (7)");
        obstacleGeneration.Add(10, "Coin (9)");
        obstacleGeneration.Add(10, "2_door_1");
        obstacleGeneration.Add(30, "3_door_1");
    }


    void Pattern_12()
    {
        obstacleGeneration.Add(10, "Coin (14)");
        obstacleGeneration.Add(10, "Coin (16)");
        obstacleGeneration.Add(15, "barrel");
        GetCollectible("(2)");
        obstacleGeneration.Add(10, "Coin (6)");
        obstacleGeneration.Add(10, "Coin (8)");
        obstacleGeneration.Add(10, "2_door_1");
        obstacleGeneration.Add(10, "Coin (12)");
        obstacleGeneration.Add(10, "Coin (10)");
        obstacleGeneration.Add(10, "3_door_1");
    }

    void Pattern_13()
    {
        obstacleGeneration.Add(35, "barrel (1)");
        // The collectibles "(3)" and "(5)" sit at the positions of the two barrels before them.
        GetCollectible("(3)");
        obstacleGeneration.Add(30, "barrel (3)");
        GetCollectible("(5)");
        obstacleGeneration.Add(30, "3_door_1");
    }

    /// <summary>
    /// Queues at distance 0 in the MID lane, so the item shares the position of the previously
    /// placed object. Random.value above 0.2 (about 80%) picks a coin, otherwise cherries. For
    /// example, "(2)" gives "Coin (2)" or "cherries (2)".
    /// </summary>
    void GetCollectible(string number)
    {
        float random = Random.value;
        string powerup = string.Empty;
        if (random > 0.2f)
        {
            powerup = "Coin " + number;
        }
        else
        {
            
            powerup = "cherries " + number;
        }
        obstacleGeneration.Add(0, powerup.Trim());
    }

    /// <summary>
    /// Unsubscribes from the static event, so it no longer calls into a destroyed component.
    /// </summary>
    void OnDestroy()
    {
        SwitchRoad.CurrentRoadChangeEvent -= SwitchRoad_CurrentRoadChangeEvent;
    }
}
