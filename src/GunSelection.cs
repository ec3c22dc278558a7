/*
 * Runs the gun choice screen: the arrow buttons switch between the Gun and NightVision displays,
 * and choosing a gun loads StageSelection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class GunSelection : MonoBehaviour {

	private string ButtonName;
	private Button ArrowButton;
	public Button LeftButton, RightButton;
	public GameObject Gun;
	public GameObject NightVision,warning;
	
	// Use this for initialization
	void Start () 
	{
		if( Application.loadedLevelName == "GunSelection")
		{
			LeftButton.interactable = false;
			RightButton.interactable = true;
			NightVision.SetActive(false);
			warning.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Only one arrow is interactable at a time, matching whichever display is shown.
	/// </summary>
	public void Arrows(string btnName)
	{
		if(btnName == "Right")
		{
			LeftButton.interactable = true;
			RightButton.interactable = false;
			NightVision.SetActive(true);
			Gun.SetActive(false);
		}
		else if(btnName == "Left")
		{
			LeftButton.interactable = false;
			RightButton.interactable = true;
			NightVision.SetActive(false);
			Gun.SetActive(true);
		}
		else if(btnName == "Back")
		{
			Application.LoadLevel("MainMenu");
		}
	}
	public void SelectGun(string gun)
	{
		if(gun == "Gun")
		{
		Application.LoadLevel("StageSelection");
		}
		else if(gun == "NightVision")
		{
		// The night vision gun needs a best score above 5000; otherwise the warning shows for two
		// seconds and the scene stays.
		if(PlayerPrefs.GetInt ("Best Score") > 5000)
		{
			PlayerPrefs.SetInt("NightVisionGun",1);
			Application.LoadLevel("StageSelection");
		}
		else
		{
		StartCoroutine(Warn());
		}
		}
	}
	IEnumerator Warn()
	{
		warning.SetActive(true);
		yield return new WaitForSeconds(2f);
		warning.SetActive(false);
	}
}
