/*
 * Runs an obstacle that only CHERRY, SLEDGE or a continue lets the player pass; otherwise contact
 * ends the game. While move is true it slides back along its local z axis. A reset event aimed at
 * its transform re-enables it and stops it.
 */
using UnityEngine;

public class ObstacleBoom1 : MonoBehaviour {

    public bool move = false;

    private void Awake()
    {
        ObstacleGeneration.ObstacleResetEvent += ObstacleGeneration_ObstacleResetEvent;
    }

    // Update is called once per frame
    void Update () {
        if (move)
        {
            // Moves a fixed distance each frame, not scaled by Time.deltaTime.
            transform.Translate(0, 0, -GameConstants.BARREL_TRANSLATE_SPEED);
        }
    }

    void ObstacleGeneration_ObstacleResetEvent(object sender, ObstacleGeneration.ObstacleResetEventArgs e)
    {
        if (e.obstacle == transform)
        {
            // The handler stays subscribed while the object is inactive, so a reset can switch it
            // back on.
            gameObject.SetActive(true);
            move = false;
        }
    }


    private void OnTriggerEnter(Collider other)
    {

        if (other.name == "Character")
        {

            PlayerMovement.instance.isTapped = false;
            if (PlayerMovement.playerState == PlayerState.CHERRY || PlayerMovement.playerState == PlayerState.SLEDGE || PlayerMovement.instance.isContinue)
            {
                // Clears jumpSuccessful and leaves the game running.
                PlayerMovement.instance.jumpSuccessful = false;
            }
            else
            {
                PlayerMovement.instance.ChangeState(GameState.OVER);
            }
        }
    }

    private void OnDestroy()
    {
        ObstacleGeneration.ObstacleResetEvent -= ObstacleGeneration_ObstacleResetEvent;
    }
}
