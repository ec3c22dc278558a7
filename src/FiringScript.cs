using UnityEngine;

public class FiringScript : MonoBehaviour {

	AudioSource aSrc;
	// Use this for initialization
	void Start () {
	
		aSrc = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Uses both the cached AudioSource and the legacy audio property; the source is enabled before
	/// Play since a disabled source will not play.
	/// </summary>
	void StartFiring()
	{
		aSrc.enabled = true;
		audio.Play();
		
	}
	void StopFiring()
	{
		aSrc.enabled = false;
		audio.Stop();
		
	}
}
