using UnityEngine;
using System.Collections;

/// <summary>
/// Sound effects: one AudioSource per clip on this object, played by clip name.
/// </summary>
public class GamePlaySounds : MonoBehaviour
{
	static bool isMute;
	public static bool IsMute
	{
		get {
			return isMute;
		}
		set
		{
			isMute = value;
			if(isMute)
				StopAll();
		}
	}

	static ArrayList sounds;

	void Awake()
	{
		sounds = new ArrayList(GetComponents<AudioSource>());
		isMute = PlayerDataFile.IsSFXOff;
	}

	public static void play(string str)
	{
		if(isMute == false)
			for(int i=0;i<sounds.Count;i++)
			{
				if(str == ((AudioSource)sounds[i]).clip.name)
				{
					((AudioSource)sounds[i]).Play();
				}
			}
	}

	static void StopAll()
	{
		for(int i=0;i<sounds.Count;i++)
		{
			((AudioSource)sounds[i]).Stop();
		}
	}
}
