/*
 * Plays or stops this object's AudioSource on Awake according to the saved Music setting, after
 * first storing Sound and Music as 1 on a first run.
 */
using UnityEngine;

public class GameMusicONOFF : MonoBehaviour {

	// Use this for initialization
	void Awake () 
	{
			if(PlayerPrefs.GetInt("Sound Start First") == 0)
			{
				PlayerPrefs.SetInt("Sound" , 1);
				PlayerPrefs.SetInt("Sound Start First" , 1);
			}
			if(PlayerPrefs.GetInt("Music Start First") == 0)
			{
				PlayerPrefs.SetInt("Music" , 1);
				PlayerPrefs.SetInt("Music Start First" , 1);
			}	
			// A saved Music value other than 0 or 1 leaves the audio untouched.
			if(PlayerPrefs.GetInt("Music") == 1 )
			 {
				MusicOn();
			}
			else if(PlayerPrefs.GetInt("Music") == 0)
			{
				MusicOff();
			}
	}
	void Start () 
	{

	}
	void MusicOn()
	{
			audio.Play();
	}
	void MusicOff()
	{
			audio.Stop();
	}
}
