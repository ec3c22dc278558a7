using UnityEngine;

/// <summary>
/// Sits in a loading scene and opens the scene named in NextScene: "LoadingScene 4" goes on to Game and
/// "LoadingScene 1" to NightScene.
/// </summary>
public class LoadingScene : MonoBehaviour {

	public string NextScene;

	void Start () 
	{
		Application.LoadLevel(NextScene);
	}
}
