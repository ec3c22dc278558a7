/*
 * On Awake, enables and plays this object's AudioSource unless the saved Sound setting is 0.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour
{

	bool StopMusic;
	private AudioSource audio;
	void Awake()
	{
		audio = gameObject.GetComponent<AudioSource>();
		if(PlayerPrefs.GetInt("Sound") == 0 )
			{
			audio.enabled = false;
			audio.Stop();		
			}
			else
			{
			audio.enabled = true;
			audio.Play();
			}
	}

	void Update()
	{
	}
}
