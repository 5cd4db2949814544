/*
 * Collects the AudioSource components on this GameObject into a static list and plays or stops
 * them by clip name through static methods. Start fills the list and applies the saved music
 * setting, so every static call needs Start to have run first. While muted, play and stop do
 * nothing.
 */
using UnityEngine;
using System.Collections;

/// <summary> 
/// Build setting music file manager
/// </summary>
public class GamePlayMusic : MonoBehaviour 
{
	static bool 	isMute;
	public static bool IsMute 
	{
		get {
			return isMute;
		}
		set
		{
			// Only a change of state acts: muting stops every source and unmuting resumes them;
			// setting the same value just stores it.
			if(isMute == false && value == true)
			{
				isMute = value;
				StopAll();
			}
			else if(isMute == true && value == false)
			{
				isMute = value;
				ResumeAll();
			}
			isMute = value;
		}
	}

	static ArrayList sounds;

	static float volume;

	void Start()
	{
		
		sounds = new ArrayList();
		
		AudioSource[] tmpSounds = gameObject.GetComponents<AudioSource>();
		
		foreach (AudioSource item in tmpSounds) {
			
			sounds.Add(item);
		}

		IsMute = PlayerDataFile.IsMusicOff;
		// This call is needed because the setter does nothing when the value stays false.
		if(!isMute)
			ResumeAll();
			
	}


	public static void play(string str)
	{
		if(isMute == false)
			for(int i=0;i<sounds.Count;i++)
			{
				if(str == ((AudioSource)sounds[i]).clip.name)
				{
					((AudioSource)sounds[i]).volume = volume;
					((AudioSource)sounds[i]).Play();
				}
			}

	}

	/// <summary>
	/// Scales the shared volume, e.g. 0.5 from ResumeAll times vol 0.4 gives 0.2.
	/// </summary>
	public static void play(string str, float vol)
	{
		if(isMute == false)
			for(int i=0;i<sounds.Count;i++)
		{
			if(str == ((AudioSource)sounds[i]).clip.name)
			{
				((AudioSource)sounds[i]).volume = volume * vol;
				((AudioSource)sounds[i]).Play();
			}
		}

	}
	
	public static void stop(string str)
	{
		if(isMute == false)
		for(int i=0;i<sounds.Count;i++)
		{
			if(str == ((AudioSource)sounds[i]).clip.name)
			{
				((AudioSource)sounds[i]).Stop();
			}
		}
	}
	
	public static void StopAll()
	{
		for(int i=0;i<sounds.Count;i++)
		{
			((AudioSource)sounds[i]).Stop();
		}
			
	}

	public static void ResumeAll()
	{
		// Resets every source and the shared volume to 0.5 before restarting the sources that are
		// not already playing.
		SetVolume(0.5f);

		if(isMute == false)
		for(int i=0;i<sounds.Count;i++)
		{
			if(!((AudioSource)sounds[i]).isPlaying)
				((AudioSource)sounds[i]).Play();
		}
	}
	
	public static void SetVolume(float vol)
	{
		for(int i=0;i<sounds.Count;i++)
		{
			((AudioSource)sounds[i]).volume = vol;
		}
		volume = vol;
	}
}
