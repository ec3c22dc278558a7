// Stand-in for the AdMob interstitial ad service: it shows no ad and only says that one was asked for.
using UnityEngine;

public class AdmobInterstitial : MonoBehaviour
{
	void Awake()
	{
		Debug.Log("Interstitial ad asked for; the stand-in shows none.");
	}
}
