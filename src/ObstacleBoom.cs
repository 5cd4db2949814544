/*
 * Runs a breakable door obstacle that either shatters or ends the game when the object named
 * "Character" enters its trigger. A smash needs a successful hit, a continue, or the CHERRY or
 * SLEDGE state. Otherwise the game goes to OVER. Child objects are found by name in Start. The
 * static reset event brings back the intact look only for the obstacle whose transform matches.
 */
using UnityEngine;

public class ObstacleBoom : MonoBehaviour
{
    ParticleSystem failureEffect;

    GameObject brokenDoor;
    GameObject originalMesh;

    private void Awake()
    {
        // The event is static, so OnDestroy must remove this handler or it keeps firing on a
        // destroyed component.
        ObstacleGeneration.ObstacleResetEvent += ObstacleGeneration_ObstacleResetEvent;
    }

    void Start()
    {
        brokenDoor = transform.Find("broken").gameObject;
        originalMesh = transform.Find("right").gameObject;
        failureEffect = transform.Find("doorbreak").GetComponent<ParticleSystem>();
        failureEffect.gameObject.SetActive(false);

        originalMesh.SetActive(true);
        brokenDoor.SetActive(false);
    }

    void ObstacleGeneration_ObstacleResetEvent(object sender, ObstacleGeneration.ObstacleResetEventArgs e)
    {
        // Every subscribed obstacle gets each reset, so the transform check keeps it to this door.
        if (e.obstacle == transform)
        {
            originalMesh.SetActive(true);
            brokenDoor.SetActive(false);
            failureEffect.gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.name == "Character")
        {

            PlayerMovement.instance.isTapped = false;
            if (PlayerMovement.instance.hitSuccessful || PlayerMovement.instance.isContinue || PlayerMovement.playerState == PlayerState.CHERRY || PlayerMovement.playerState == PlayerState.SLEDGE)
            {
                GamePlaySounds.play("Smash");
                PlayerMovement.instance.CheckPowerUpTime();
                // Clearing the flag means one successful hit breaks only one door.
                PlayerMovement.instance.hitSuccessful = false;
                BreakDoor();
            }
            else
            {
                PlayerMovement.instance.ChangeState(GameState.OVER);
            }
        }
    }

    void BreakDoor()
    {
        // Adds one to the session-wide count of doors broken.
        GamePlay.SESSION_DOORS++;
        originalMesh.SetActive(false);
        brokenDoor.SetActive(true);
        failureEffect.gameObject.SetActive(true);
    }

    private void OnDestroy()
    {
        ObstacleGeneration.ObstacleResetEvent -= ObstacleGeneration_ObstacleResetEvent;
    }
}
