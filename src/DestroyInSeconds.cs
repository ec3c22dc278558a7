/*
 * Destroys its GameObject after `second` seconds, counted from its first Update.
 */
using UnityEngine;

public class DestroyInSeconds : MonoBehaviour 
{
	public int second;
	
	void Start () 
    {
	
	}

	void Update () 
    {
        Destroy(gameObject, second);
	}
}
