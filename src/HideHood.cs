using UnityEngine;

/// <summary>
/// Hide is called by name through SendMessage from GameManagement on game over and mission
/// complete.
/// </summary>
public class HideHood : MonoBehaviour {
	public GameObject Hood;
	public GameObject ActionCam;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void Hide()
	{
		Hood.SetActive(false);
		ActionCam.SetActive(false);
	}
		void Show()
	{
		Hood.SetActive(true);
		ActionCam.SetActive(true);
	}
}
