/*
 * Holds no state and has only an empty constructor.
 */
using UnityEngine;

public class PlayerSessionData
{
	public PlayerSessionData ()
	{
	}

}
