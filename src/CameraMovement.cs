/*
 * Drives the main camera each late frame. While the player moves, the field of view follows the
 * player's speed, and a shake, once started, rolls the camera back and forth about its z axis a
 * set number of times before snapping back to zero.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour 
{
	float shakingSpeed,shakingOffset;
	int rotationShakeNumber;
	float offset;
	bool shakeIt=false;
	int shakingDirection;
	
	void Start () 
	{
		shakeIt = false;
	}
	
	void LateUpdate () 
	{
        if(PlayerMovement.instance.characterSpeed > 0)
        {
            // Target FOV is 60 plus the speed above DEFAULT_SPEEDS[0], so speed 30 gives 70. The
            // lerp closes 2 × deltaTime of the gap each frame.
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60 + (PlayerMovement.instance.characterSpeed - GameConstants.DEFAULT_SPEEDS[0]) * GameConstants.CAMERA_FOV_FACTOR,
                                                GameConstants.CAMERA_FOV_SPEED * Time.deltaTime);
        }
		if (shakeIt)
		{
			// Each time offset reaches ±shakingOffset, the direction flips and one count is spent.
			// Times 2 with bound 5 rolls 0 to 5, then to −5, and stops.
			if((shakingDirection*offset)<shakingOffset)
				offset += shakingDirection*shakingSpeed * Time.deltaTime;
			else
			{
				shakingDirection*=-1;
				rotationShakeNumber--;
			}
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,offset);

			if(rotationShakeNumber==0)
			{
				shakeIt=false;
				shakingDirection*=-1;
				transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,0);
			}
		}
	}

	public void ShakeCameraRotation(int times, float shakingSpeed, float shakingOffset)
	{
		rotationShakeNumber = times;
		Reset (times, shakingSpeed, shakingOffset);
	}

	void Reset(int times, float shakingSpeed, float shakingOffset)
	{
		this.shakingSpeed = shakingSpeed;
		this.shakingOffset = shakingOffset;
		shakeIt = true;
		offset = 0;
		shakingDirection = 1;
	}

	public void ShakeCameraPosition(int times, float shakingSpeed, float shakingOffset)
	{
		rotationShakeNumber = times;
		Reset (times, shakingSpeed, shakingOffset);
	}
}
