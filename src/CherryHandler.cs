/*
 * Collects a cherry or coin when the object named Character enters the trigger outside game over,
 * and plays a particle that outlives the pickup.
 */
using UnityEngine;

public class CherryHandler : MonoBehaviour 
{
	GameObject cherryParticle;
	Vector3 localPos;
	// Use this for initialization
	void Awake () 
	{
		cherryParticle = transform.GetChild (2).gameObject;
		localPos = cherryParticle.transform.localPosition;
	}

	void OnEnable()
	{
		cherryParticle.transform.parent = transform;
		cherryParticle.transform.localPosition = localPos;
		cherryParticle.SetActive (false);
	}

	void OnTriggerEnter (Collider other) 
	{
		if (other.name == "Character" && PlayerMovement.state != GameState.OVER)
		{
			cherryParticle.SetActive (true);
			// The particle is detached before this object is disabled so it keeps playing.
			// OnEnable re-parents it to its cached local spot when the object is reused.
			cherryParticle.transform.parent = null;
			gameObject.SetActive (false);
			if (tag == "Cherry")
			{
				GamePlaySounds.play("CherryCollect");
				GamePlay.SESSION_CHERRIES++;
				// Every third cherry resets the count and grants the cherry state. Any other tag
				// counts as a coin.
				if (GamePlay.SESSION_CHERRIES == GameConstants.CHERRY_POWER_FACTOR)
				{
					GamePlay.SESSION_CHERRIES = 0;
					PlayerMovement.instance.ChangePlayerState(PlayerState.CHERRY);
				}
			}
			else
			{
                GamePlaySounds.play("star");
                GamePlay.SESSION_COINS++;
                PlayerDataFile.TotalCoins++;
			}

		}
	}
}
